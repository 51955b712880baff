/*
 * Stand-in for the vendor tools SetPrpMode.exe and SetHsrMode.exe (not the vendor's), built
 * from this file with GPIO_MODE 0xFF (PRP) or 0xFC (HSR): the argument is a board index, and
 * the card in that slot of the device file (devfile.h) takes the mode.
 */
#include "devfile.h"

int main(int argc, char **argv)
{
    char key[64];
    if (argc < 2)
        return 2;
    int slot = atoi(argv[1]);
    snprintf(key, sizeof key, "slot%d.present", slot);
    if (dev_get(key, 0) != 1) {
        fprintf(stderr, "no card in slot %d\n", slot);
        return 1;
    }
    snprintf(key, sizeof key, "slot%d.gpio", slot);
    dev_set(key, GPIO_MODE);
    return 0;
}
