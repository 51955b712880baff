/*
 * Stand-in for Windows' user32.dll (not the real library), built as libuser32.so: Linux has no
 * window to show or hide, so ShowWindow only answers, as Windows does, whether the window was
 * visible before the call.
 */
#include <stdint.h>

static intptr_t hidden;

int ShowWindow(intptr_t hWnd, int nCmdShow)
{
    int wasVisible = hWnd != 0 && hidden != hWnd;
    if (hWnd != 0)
        hidden = nCmdShow == 0 ? hWnd : 0;
    return wasVisible;
}
