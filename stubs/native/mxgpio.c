/*
 * Stand-in for the cards' driver library mxgpio.dll (not the vendor's), built as libmxgpio.so
 * and reached through the dllmap in vellano.dll.config. There is no SMBus here: every call
 * reads or writes the card's values in the device file (devfile.h). Counter registers are kept
 * as plain numbers and returned in the card's byte order, which the caller swaps back.
 * Calls to an address where no card answers return -1.
 */
#include <stdint.h>
#include "devfile.h"

static char key_buf[96];

static const char *key(int slot, const char *name)
{
    snprintf(key_buf, sizeof key_buf, "slot%d.%s", slot, name);
    return key_buf;
}

static const char *phy_key(int slot, const char *name, int phy)
{
    snprintf(key_buf, sizeof key_buf, "slot%d.%s.%d", slot, name, phy);
    return key_buf;
}

static int read_value(uint8_t slaveAddr, const char *name, int phy)
{
    int slot = dev_slot(slaveAddr);
    if (slot < 0)
        return -1;
    return (int)dev_get(phy < 0 ? key(slot, name) : phy_key(slot, name, phy), 0);
}

static int write_value(uint8_t slaveAddr, const char *name, int phy, long value)
{
    int slot = dev_slot(slaveAddr);
    if (slot < 0)
        return -1;
    dev_set(phy < 0 ? key(slot, name) : phy_key(slot, name, phy), value);
    return 0;
}

static int read_counter(const char *dir, uint8_t slaveAddr, uint8_t portSel, short offset, uint16_t *counter)
{
    int slot = dev_slot(slaveAddr);
    if (slot < 0)
        return -1;
    snprintf(key_buf, sizeof key_buf, "slot%d.%s.%d.0x%04X", slot, dir, portSel, (unsigned)(uint16_t)offset);
    uint16_t value = (uint16_t)dev_get(key_buf, 0);
    *counter = (uint16_t)((value << 8) | (value >> 8));
    return 0;
}

int GetMdioBusStatus(uint8_t slaveAddr)
{
    return dev_slot(slaveAddr) >= 0 ? 1 : 0;
}

int GetRxCounter(uint8_t slaveAddr, uint8_t portSel, short counterOffset, uint16_t *rxCounter)
{
    return read_counter("rx", slaveAddr, portSel, counterOffset, rxCounter);
}

int GetTxCounter(uint8_t slaveAddr, uint8_t portSel, short counterOffset, uint16_t *txCounter)
{
    return read_counter("tx", slaveAddr, portSel, counterOffset, txCounter);
}

/* phy 4 is LAN A, 6 is LAN B: 1 while the link is up. */
int GetLinkStatus(uint8_t slaveAddr, uint8_t phyAddr)
{
    return read_value(slaveAddr, "link", phyAddr);
}

/* The GPIO data: its low three bits give the mode (0xFF PRP, 0xFC HSR, 0xF9 fault). */
int GetGpioData(uint8_t slaveAddr, uint8_t cmdCode)
{
    (void)cmdCode;
    return read_value(slaveAddr, "gpio", -1);
}

int SetLedValue(uint8_t slaveAddr, uint8_t value)
{
    return write_value(slaveAddr, "led", -1, value);
}

int ConfigureGpioMode(uint8_t slaveAddr, uint8_t value)
{
    return write_value(slaveAddr, "gpiomode", -1, value);
}

int GetSmgiiSpeed(uint8_t slaveAddr, uint8_t phyAddr)
{
    return read_value(slaveAddr, "sgmiispeed", phyAddr);
}

int GetSmgiiLink(uint8_t slaveAddr, uint8_t phyAddr)
{
    return read_value(slaveAddr, "sgmiilink", phyAddr);
}

int SetAddressStatusRegister(uint8_t slaveAddr, uint8_t phyAddr, uint8_t shadowAddr)
{
    return write_value(slaveAddr, "statusregister", phyAddr, shadowAddr);
}

int SetFiberOutput(uint8_t slaveAddr)
{
    return write_value(slaveAddr, "fiberoutput", -1, 1);
}

int GetFiberInterruptStatus(uint8_t slaveAddr)
{
    return read_value(slaveAddr, "fiberinterrupt", -1);
}

int SetAutoDetect100FX(uint8_t slaveAddr, uint8_t phyAddr)
{
    return write_value(slaveAddr, "autodetect100fx", phyAddr, 1);
}

/* The port's speed in Mbit/s. */
int SetSpeed1000Base(uint8_t slaveAddr, uint8_t phyAddr)
{
    return write_value(slaveAddr, "speed", phyAddr, 1000);
}

int SetSpeed100Base(uint8_t slaveAddr, uint8_t phyAddr)
{
    return write_value(slaveAddr, "speed", phyAddr, 100);
}
