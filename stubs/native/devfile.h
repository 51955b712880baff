/*
 * Part of the card stand-ins (not vendor code): the cards' state is kept in a text file named
 * by the environment variable MXGPIO_DEVICE, one "key value" pair a line, '#' starts a comment.
 * "base" is the SMBus address of slot 0; a card in slot n answers at base + n, and its values
 * are "slot<n>.<name>" (see stubs/sample/device.txt).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define DEV_MAX_LINES 1024

static char dev_lines[DEV_MAX_LINES][256];
static int dev_count;

static inline const char *dev_path(void)
{
    const char *path = getenv("MXGPIO_DEVICE");
    return path ? path : "mxgpio-device.txt";
}

static inline void dev_load(void)
{
    FILE *f = fopen(dev_path(), "r");
    dev_count = 0;
    if (f == NULL)
        return;
    while (dev_count < DEV_MAX_LINES && fgets(dev_lines[dev_count], sizeof dev_lines[0], f)) {
        dev_lines[dev_count][strcspn(dev_lines[dev_count], "\r\n")] = 0;
        dev_count++;
    }
    fclose(f);
}

/* The line that holds key, or -1. */
static inline int dev_find(const char *key)
{
    size_t n = strlen(key);
    for (int i = 0; i < dev_count; i++)
        if (strncmp(dev_lines[i], key, n) == 0 && (dev_lines[i][n] == ' ' || dev_lines[i][n] == '\t'))
            return i;
    return -1;
}

/* Reads the file again, so changes made by hand or by another process show. */
static inline long dev_get(const char *key, long fallback)
{
    dev_load();
    int i = dev_find(key);
    return i < 0 ? fallback : strtol(dev_lines[i] + strlen(key), NULL, 0);
}

static inline void dev_set(const char *key, long value)
{
    dev_load();
    int i = dev_find(key);
    if (i < 0) {
        if (dev_count == DEV_MAX_LINES)
            return;
        i = dev_count++;
    }
    snprintf(dev_lines[i], sizeof dev_lines[0], "%s %ld", key, value);
    FILE *f = fopen(dev_path(), "w");
    if (f == NULL)
        return;
    for (int j = 0; j < dev_count; j++)
        fprintf(f, "%s\n", dev_lines[j]);
    fclose(f);
}

/* The slot of a card that answers at slaveAddr, or -1. */
static inline int dev_slot(int slaveAddr)
{
    int slot = slaveAddr - (int)dev_get("base", 0);
    char key[64];
    if (slot < 0 || slot > 9)
        return -1;
    snprintf(key, sizeof key, "slot%d.present", slot);
    return dev_get(key, 0) == 1 ? slot : -1;
}
