/*
 * Stand-in for the vendor tool PRPSupervisionFrame.exe (not the vendor's): it sends no
 * supervision frames and only runs until it is killed, so that the service can find and stop it.
 */
#include <unistd.h>

int main(void)
{
    for (;;)
        pause();
}
