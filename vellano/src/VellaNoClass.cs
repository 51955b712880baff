/*
 * Reads counters, link state and mode bits from a device through native mxgpio.dll calls, and
 * publishes a snapshot of those values into a named Win32 file mapping. Each counter getter makes
 * two native reads, one for the low 16-bit register of a counter and one for the high, byte-swaps
 * each with ReverseBytes and joins them into a 32-bit value. Several getters then turn any result
 * above a fixed cap into 0. The getters map one-to-one onto the fields of PRP_VALUE, which is
 * moved into shared memory by calling CreateSharedMemory, then UpdateSharedMemory as often as
 * needed, then CloseSharedMemory. Register offsets, port selectors, PHY addresses and GPIO
 * patterns are public instance fields read by every getter, so changing one on an instance
 * redirects all later reads from that instance.
 */
using System;
using System.Runtime.InteropServices;

namespace vellano
{
    /// <summary>
    /// Keeps no state besides the public configuration fields below and caches nothing: each getter
    /// call goes straight to the native library, so two calls in a row may return different values.
    /// </summary>
    public class VellaNoClass
    {
        /// <summary>
        /// Every entry point in this block uses the C calling convention and is resolved from
        /// mxgpio.dll the first time it is called, so a missing DLL or export surfaces as an
        /// exception at that first call rather than when the class loads. No entry point takes a
        /// string, so the CharSet setting has no effect on marshaling.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "GetMdioBusStatus", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _GetMdioBusStatus(byte slaveAddr);

        /// <summary>
        /// Reads one 16-bit counter register. slaveAddr picks the device, portSel takes one of the
        /// PORTSEL_ values, counterOffset takes one of the CNT_CFG_REG_OFFSET_ values cast to
        /// short, and the register value comes back through the ref argument. The getters ignore
        /// the int return and use only the ref value.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "GetRxCounter", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _GetRxCount(byte slaveAddr, byte portSel, short counterOffset, ref ushort rxCounter);

        /// <summary>
        /// Has the same shape as _GetRxCount and is used by the transmit getters. The
        /// priority-queue and early-drop counters at 0x0160 to 0x0163 are also read through this
        /// entry point rather than the receive one.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "GetTxCounter", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _GetTxCount(byte slaveAddr, byte portSel, short counterOffset, ref ushort txCounter);

        /// <summary>
        /// Takes a PHY address instead of a port selector. Its wrappers pass PHY_ADDR_LANA (4) or
        /// PHY_ADDR_LANB (6) and narrow the int result to a byte.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "GetLinkStatus", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _GetLinkStatus(byte slaveAddr, byte phyAddr);

        /// <summary>
        /// Returns a GPIO data word for a command code. Every mode getter calls it with
        /// CMD_CODE_GET_GPIO_DATA_LOW and compares only the low three bits of the result.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "GetGpioData", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _GetGpioData(byte slaveAddr, byte cmdCode);

        /// <summary>
        /// Has no leading underscore and is called directly by SetFaultLed, which passes the LED
        /// index in the phyAddr position.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "SetLedValue", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetLedValue(byte slaveAddr, byte phyAddr);

        /// <summary>
        /// SetFaultLed calls this before SetLedValue, with the same byte-narrowed index as the
        /// second argument.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "ConfigureGpioMode", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ConfigureGpioMode(byte slaveAddr, byte phyAddr);

        /// <summary>
        /// Wrapped by GetSmgiiSpeedA and GetSmgiiSpeedB, which pass PHY 4 or PHY 6 and keep only
        /// the low byte of the result.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "GetSmgiiSpeed", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _GetSmgiiSpeed(byte slaveAddr, byte phyAddr);

        /// <summary>
        /// Wrapped by GetSmgiiLinkA and GetSmgiiLinkB in the same way as the speed query above.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "GetSmgiiLink", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _GetSmgiiLink(byte slaveAddr, byte phyAddr);

        /// <summary>
        /// The third argument keeps the native parameter's spelling. SetAddressStatusRegister, the
        /// only caller here, passes 0 for it on both LAN PHYs.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "SetAddressStatusRegister", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _SetAddressStatusRegister(byte slaveAddr, byte phyAddr, byte shawdowAddr);

        /// <summary>
        /// Takes only the device address. SetAddressStatusRegister calls it before it writes either
        /// PHY.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "SetFiberOutput", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _SetFiberOutput(byte slaveAddr);

        /// <summary>
        /// Reports a device-wide status with no PHY argument. GetFiberInterruptStatus narrows the
        /// int result to a byte.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "GetFiberInterruptStatus", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _GetFiberInterruptStatus(byte slaveAddr);

        [DllImport("mxgpio.dll", EntryPoint = "SetAutoDetect100FX", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _SetAutoDetect100FX(byte slaveAddr, byte phyAddr);

        /// <summary>
        /// SetSpeedMode calls this for PHY 4 and then PHY 6 when its select argument is 0.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "SetSpeed1000Base", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _SetSpeed1000Base(byte slaveAddr, byte phyAddr);

        /// <summary>
        /// SetSpeedMode calls this for PHY 4 and then PHY 6 when its select argument is 1.
        /// </summary>
        [DllImport("mxgpio.dll", EntryPoint = "SetSpeed100Base", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _SetSpeed100Base(byte slaveAddr, byte phyAddr);

        /// <summary>
        /// Holds a snapshot of every counter and status byte for one card. UpdateSharedMemory
        /// marshals it byte-for-byte into the mapping, so the field order here is the layout that
        /// other readers of the mapping see. C# structs default to sequential layout. With default
        /// packing, three padding bytes follow cardIndex, the 81 UInt32 counters start at offset 4,
        /// the seven status bytes start at offset 328, and Marshal.SizeOf reports 336 after
        /// rounding up to a 4-byte boundary. Adding, removing or reordering a field shifts every
        /// later offset.
        /// </summary>
        public struct PRP_VALUE
        {
            /// <summary>
            /// Has the same byte type as GetCardIndex's result, which is fixed at 1.
            /// </summary>
            public byte cardIndex;
            /// <summary>
            /// The suffixes I, A and B in each triple match the getters that pass
            /// PORTSEL_INTERLINK_PORT, PORTSEL_PORTA and PORTSEL_PORTB. Each field holds the 32-bit
            /// value joined from a low and a high register.
            /// </summary>
            public UInt32 rxGoodOctetsI;                /* counter value of RX_GOOD_OCTET_COUNT */
            public UInt32 rxGoodOctetsA;                /* counter value of RX_GOOD_OCTET_COUNT */
            public UInt32 rxGoodOctetsB;                /* counter value of RX_GOOD_OCTET_COUNT */
            public UInt32 rxBadOctetsI;                 /* counter value of RX_BAD_OCTET_COUNT */
            public UInt32 rxBadOctetsA;                 /* counter value of RX_BAD_OCTET_COUNT */
            public UInt32 rxBadOctetsB;                 /* counter value of RX_BAD_OCTET_COUNT */
            public UInt32 rxUnicastI;                   /* counter value of RX_UNICAST_COUNT */
            public UInt32 rxUnicastA;                   /* counter value of RX_UNICAST_COUNT */
            public UInt32 rxUnicastB;                   /* counter value of RX_UNICAST_COUNT */
            public UInt32 rxBroadcastI;                 /* counter value of RX_BROADCAST_COUNT */
            public UInt32 rxBroadcastA;                 /* counter value of RX_BROADCAST_COUNT */
            public UInt32 rxBroadcastB;                 /* counter value of RX_BROADCAST_COUNT */
            public UInt32 rxMulticastI;                 /* counter value of RX_MULTICAST_COUNT */
            public UInt32 rxMulticastA;                 /* counter value of RX_MULTICAST_COUNT */
            public UInt32 rxMulticastB;                 /* counter value of RX_MULTICAST_COUNT */
            public UInt32 rxUndersizeI;                 /* counter value of RX_UNDERSIZE_COUNT */
            public UInt32 rxUndersizeA;                 /* counter value of RX_UNDERSIZE_COUNT */
            public UInt32 rxUndersizeB;                 /* counter value of RX_UNDERSIZE_COUNT */
            public UInt32 rxFragementsI;                /* counter value of RX_FRAGMENTS_COUNT */
            public UInt32 rxFragementsA;                /* counter value of RX_FRAGMENTS_COUNT */
            public UInt32 rxFragementsB;                /* counter value of RX_FRAGMENTS_COUNT */
            public UInt32 rxOversizeI;                  /* counter value of RX_OVERSIZE_COUNT */
            public UInt32 rxOversizeA;                  /* counter value of RX_OVERSIZE_COUNT */
            public UInt32 rxOversizeB;                  /* counter value of RX_OVERSIZE_COUNT */
            public UInt32 rxJabberI;                    /* counter value of RX_JABBER_COUNT */
            public UInt32 rxJabberA;                    /* counter value of RX_JABBER_COUNT  */
            public UInt32 rxJabberB;                    /* counter value of RX_JABBER_COUNT */
            public UInt32 rxErrI;                       /* counter value of RX_ERR_COUNT */
            public UInt32 rxErrA;                       /* counter value of RX_ERR_COUNT */
            public UInt32 rxErrB;                       /* counter value of RX_ERR_COUNT */
            public UInt32 rxCrcI;                       /* counter value of RX_CRC_COUNT */
            public UInt32 rxCrcA;                       /* counter value of RX_CRC_COUNT */
            public UInt32 rxCrcB;                       /* counter value of RX_CRC_COUNT */
            public UInt32 rx64I;                        /* counter value of RX_64_COUNT */
            public UInt32 rx64A;                        /* counter value of RX_64_COUNT */
            public UInt32 rx64B;                        /* counter value of RX_64_COUNT */
            public UInt32 rx65_127I;                    /* counter value of RX_65_127_COUNT */
            public UInt32 rx65_127A;                    /* counter value of RX_65_127_COUNT */
            public UInt32 rx65_127B;                    /* counter value of RX_65_127_COUNT */
            public UInt32 rx128_255I;                   /* counter value of RX_128_255_COUNT */
            public UInt32 rx128_255A;                   /* counter value of RX_128_255_COUNT */
            public UInt32 rx128_255B;                   /* counter value of RX_128_255_COUNT */
            public UInt32 rx256_511I;                   /* counter value of RX_256_511_COUNT */
            public UInt32 rx256_511A;                   /* counter value of RX_256_511_COUNT */
            public UInt32 rx256_511B;                   /* counter value of RX_256_511_COUNT */
            public UInt32 rx512_1023I;                  /* counter value of RX_512_1023_COUNT */
            public UInt32 rx512_1023A;                  /* counter value of RX_512_1023_COUNT */
            public UInt32 rx512_1023B;                  /* counter value of RX_512_1023_COUNT */
            public UInt32 rx1024_1536I;                 /* counter value of RX_1024_1536_COUNT */
            public UInt32 rx1024_1536A;                 /* counter value of RX_1024_1536_COUNT */
            public UInt32 rx1024_1536B;                 /* counter value of RX_1024_1536_COUNT */
            public UInt32 rxHsrPrpI;                    /* counter value of RX_HSRPRP_COUNT */
            public UInt32 rxHsrPrpA;                    /* counter value of RX_HSRPRP_COUNT */
            public UInt32 rxHsrPrpB;                    /* counter value of RX_HSRPRP_COUNT */
            public UInt32 rxWronglanI;                  /* counter value of RX_WRONGLAN_COUNT */
            public UInt32 rxWronglanA;                  /* counter value of RX_WRONGLAN_COUNT */
            public UInt32 rxWronglanB;                  /* counter value of RX_WRONGLAN_COUNT */
            public UInt32 rxDuplicateI;                 /* counter value of RX_DUPLICATE_COUNT */
            public UInt32 rxDuplicateA;                 /* counter value of RX_DUPLICATE_COUNT */
            public UInt32 rxDuplicateB;                 /* counter value of RX_DUPLICATE_COUNT */
            public UInt32 txOctetsI;                    /* counter value of TX_OCTET_COUNT */
            public UInt32 txOctetsA;                    /* counter value of TX_OCTET_COUNT */
            public UInt32 txOctetsB;                    /* counter value of TX_OCTET_COUNT */
            public UInt32 txUnicastI;                   /* counter value of TX_UNICAST_COUNT */
            public UInt32 txUnicastA;                   /* counter value of TX_UNICAST_COUNT */
            public UInt32 txUnicastB;                   /* counter value of TX_UNICAST_COUNT */
            public UInt32 txMulticastI;                 /* counter value of TX_MULTICAST_COUNT */
            public UInt32 txMulticastA;                 /* counter value of TX_MULTICAST_COUNT */
            public UInt32 txMulticastB;                 /* counter value of TX_MULTICAST_COUNT */
            public UInt32 txBroadcastI;                 /* counter value of TX_BROADCAST_COUNT */
            public UInt32 txBroadcastA;                 /* counter value of TX_BROADCAST_COUNT */
            public UInt32 txBroadcastB;                 /* counter value of TX_BROADCAST_COUNT */
            public UInt32 txHsrPrpI;                    /* counter value of TX_HSRPRP_COUNT */
            public UInt32 txHsrPrpA;                    /* counter value of TX_HSRPRP_COUNT */
            public UInt32 txHsrPrpB;                    /* counter value of TX_HSRPRP_COUNT */
            public UInt32 priqDropI;                    /* counter value of PRIQ_DROP_COUNT */
            public UInt32 priqDropA;                    /* counter value of PRIQ_DROP_COUNT */
            public UInt32 priqDropB;                    /* counter value of PRIQ_DROP_COUNT */
            public UInt32 earlyDropI;                   /* counter value of EARLY_DROP_COUNT */
            public UInt32 earlyDropA;                   /* counter value of EARLY_DROP_COUNT */
            public UInt32 earlyDropB;                   /* counter value of EARLY_DROP_COUNT */
            /// <summary>
            /// Each of these bytes sits directly after the last UInt32, so the seven status bytes
            /// pack together with no padding between them.
            /// </summary>
            public byte linkSpeedI;                     /* MX_PRP_LINK_SPEED_MODE enumeration*/
            public byte linkSpeedA;                     /* MX_PRP_LINK_SPEED_MODE enumeration*/
            public byte linkSpeedB;                     /* MX_PRP_LINK_SPEED_MODE enumeration*/
            /// <summary>
            /// GetLinkStatusA and GetLinkStatusB return bytes of this type for the A and B fields,
            /// each narrowed from the native int result.
            /// </summary>
            public byte linkStatusI;                    /* true - link is up; false - link is down*/
            public byte linkStatusA;                    /* true - link is up; false - link is down*/
            public byte linkStatusB;                    /* true - link is up; false - link is down*/
            /// <summary>
            /// GetCurrMode yields 1 or 2, while GetPrpMode yields 0 or 1. Both fit this byte, so
            /// the value stored here depends on which getter supplies it.
            /// </summary>
            public byte currMode;                      /* Prp mode flag; true - Prp on; false - Prp off*/
        };

        /// <summary>
        /// These PHY addresses are passed to the link, SMGII, speed and address-status natives.
        /// They are instance fields, so changing one on an instance redirects every later PHY call
        /// made from it.
        /// </summary>
        public byte PHY_ADDR_LANA = 4;
        public byte PHY_ADDR_LANB = 6;
        public byte PHY_ADDR_INTERLINK = 7;

        /// <summary>
        /// Only the low three bits of each pattern are compared with GPIO data: PRP 0xFF masks to
        /// 7, HSR 0xFC masks to 4 and FAULT 0xF9 masks to 1. The three masked values differ, so at
        /// most one mode test can match a given read.
        /// </summary>
        public byte GPIO_MODE_PRP = 0xFF;
        public byte GPIO_MODE_HSR = 0xFC;
        public byte GPIO_MODE_FAULT = 0xF9;

        /// <summary>
        /// Every mode getter passes this command code to _GetGpioData.
        /// </summary>
        public byte CMD_CODE_GET_GPIO_DATA_LOW = 0xC6;

        /// <summary>
        /// These port selectors are passed as portSel to the counter natives. Each has a different
        /// single bit set: 0x02, 0x04 and 0x08.
        /// </summary>
        public byte PORTSEL_INTERLINK_PORT = 0x02;
        public byte PORTSEL_PORTA = 0x04;
        public byte PORTSEL_PORTB = 0x08;

        /// <summary>
        /// Each counter spans two consecutive offsets, with the low half at the even offset and the
        /// high half at the next odd one. Receive counters occupy 0x0100 to 0x0127. The fields are
        /// int, but the getters cast them to short for the native call, and short holds every
        /// offset listed here.
        /// </summary>
        public int CNT_CFG_REG_OFFSET_RX_GOOD_OCTETS_L = 0x0100;                    /*rx_good_octets_low*/
        public int CNT_CFG_REG_OFFSET_RX_GOOD_OCTETS_H = 0x0101;                    /*rx_good_octets_high*/
        public int CNT_CFG_REG_OFFSET_RX_BAD_OCTETS_L = 0x0102;                     /*rx_bad_octets_low*/
        public int CNT_CFG_REG_OFFSET_RX_BAD_OCTETS_H = 0x0103;                     /*rx_bad_octets_high*/
        public int CNT_CFG_REG_OFFSET_RX_UNICAST_L = 0x0104;                        /*rx_unicast_low*/
        public int CNT_CFG_REG_OFFSET_RX_UNICAST_H = 0x0105;                        /*rx_unicast_high*/
        public int CNT_CFG_REG_OFFSET_RX_BROADCAST_L = 0x0106;                      /*rx_broadcast_low*/
        public int CNT_CFG_REG_OFFSET_RX_BROADCAST_H = 0x0107;                      /*rx_broadcast_high*/
        public int CNT_CFG_REG_OFFSET_RX_MULTICAST_L = 0x0108;                      /*rx_multicast_low*/
        public int CNT_CFG_REG_OFFSET_RX_MULTICAST_H = 0x0109;                      /*rx_multicast_high*/
        public int CNT_CFG_REG_OFFSET_RX_UNDERSIZE_L = 0x010A;                      /*rx_undersize_low*/
        public int CNT_CFG_REG_OFFSET_RX_UNDERSIZE_H = 0x010B;                      /*rx_undersize_high*/
        public int CNT_CFG_REG_OFFSET_RX_FRAGMENTS_L = 0x010C;                      /*rx_fragments_low*/
        public int CNT_CFG_REG_OFFSET_RX_FRAGMENTS_H = 0x010D;                      /*rx_fragments_high*/
        public int CNT_CFG_REG_OFFSET_RX_OVERSIZE_L = 0x010E;                       /*rx_oversize_low*/
        public int CNT_CFG_REG_OFFSET_RX_OVERSIZE_H = 0x010F;                       /*rx_oversize_high*/
        public int CNT_CFG_REG_OFFSET_RX_JABBER_L = 0x0110;                         /*rx_jabber_low*/
        public int CNT_CFG_REG_OFFSET_RX_JABBER_H = 0x0111;                         /*rx_jabber_high*/
        public int CNT_CFG_REG_OFFSET_RX_ERR_L = 0x0112;                            /*rx_err_low*/
        public int CNT_CFG_REG_OFFSET_RX_ERR_H = 0x0113;                            /*rx_err_high*/
        public int CNT_CFG_REG_OFFSET_RX_CRC_L = 0x0114;                            /*rx_crc_low*/
        public int CNT_CFG_REG_OFFSET_RX_CRC_H = 0x0115;                            /*rx_crc_high*/
        public int CNT_CFG_REG_OFFSET_RX_64_L = 0x0116;                             /*rx_64_low*/
        public int CNT_CFG_REG_OFFSET_RX_64_H = 0x0117;                             /*rx_64_high*/
        public int CNT_CFG_REG_OFFSET_RX_65_127_L = 0x0118;                         /*rx_65_127_low*/
        public int CNT_CFG_REG_OFFSET_RX_65_127_H = 0x0119;                         /*rx_65_127_high*/
        public int CNT_CFG_REG_OFFSET_RX_128_255_L = 0x011A;                        /*rx_128_255_low*/
        public int CNT_CFG_REG_OFFSET_RX_128_255_H = 0x011B;                        /*rx_128_255_high*/
        public int CNT_CFG_REG_OFFSET_RX_256_511_L = 0x011C;                        /*rx_256_511_low*/
        public int CNT_CFG_REG_OFFSET_RX_256_511_H = 0x011D;                        /*rx_256_511_high*/
        public int CNT_CFG_REG_OFFSET_RX_512_1023_L = 0x011E;                       /*rx_512_1023_low*/
        public int CNT_CFG_REG_OFFSET_RX_512_1023_H = 0x011F;                       /*rx_512_1023_high*/
        public int CNT_CFG_REG_OFFSET_RX_1024_1536_L = 0x0120;                      /*rx_1024_1536_low*/
        public int CNT_CFG_REG_OFFSET_RX_1024_1536_H = 0x0121;                      /*rx_1024_1536_high*/
        public int CNT_CFG_REG_OFFSET_RX_HSRPRP_L = 0x0122;                         /*rx_hsrprp_low*/
        public int CNT_CFG_REG_OFFSET_RX_HSRPRP_H = 0x0123;                         /*rx_hsrprp_high*/
        public int CNT_CFG_REG_OFFSET_RX_WRONGLAN_L = 0x0124;                       /*rx_wronglan_low*/
        public int CNT_CFG_REG_OFFSET_RX_WRONGLAN_H = 0x0125;                       /*rx_wronglan_high*/
        public int CNT_CFG_REG_OFFSET_RX_DUPLICATE_L = 0x0126;                      /*rx_duplicate_low*/
        public int CNT_CFG_REG_OFFSET_RX_DUPLICATE_H = 0x0127;                      /*rx_duplicate_high*/

        /// <summary>
        /// Transmit counters occupy 0x0140 to 0x0149 and use the same low/high pairing as the
        /// receive block.
        /// </summary>
        public int CNT_CFG_REG_OFFSET_TX_OCTETS_L = 0x0140;                       /*tx_octets_low*/
        public int CNT_CFG_REG_OFFSET_TX_OCTETS_H = 0x0141;                       /*tx_octets_high*/
        public int CNT_CFG_REG_OFFSET_TX_UNICAST_L = 0x0142;                      /*tx_unicast_low*/
        public int CNT_CFG_REG_OFFSET_TX_UNICAST_H = 0x0143;                      /*tx_unicast_high*/
        public int CNT_CFG_REG_OFFSET_TX_BROADCAST_L = 0x0144;                    /*tx_broadcast_low*/
        public int CNT_CFG_REG_OFFSET_TX_BROADCAST_H = 0x0145;                    /*tx_broadcast_high*/
        public int CNT_CFG_REG_OFFSET_TX_MULTICAST_L = 0x0146;                    /*tx_multicast_low*/
        public int CNT_CFG_REG_OFFSET_TX_MULTICAST_H = 0x0147;                    /*tx_multicast_high*/
        public int CNT_CFG_REG_OFFSET_TX_HSRPRP_L = 0x0148;                       /*tx_hsrprp_low*/
        public int CNT_CFG_REG_OFFSET_TX_HSRPRP_H = 0x0149;                       /*tx_hsrprp_high*/

        /// <summary>
        /// The drop counters at 0x0160 to 0x0163 are read through _GetTxCount, not _GetRxCount.
        /// </summary>
        public int CNT_CFG_REG_OFFSET_PRIQ_DROP_L = 0x0160;                       /*priq_drop_low*/
        public int CNT_CFG_REG_OFFSET_PRIQ_DROP_H = 0x0161;                       /*priq_drop_high*/
        public int CNT_CFG_REG_OFFSET_EARLY_DROP_L = 0x0162;                      /*early_drop_low*/
        public int CNT_CFG_REG_OFFSET_EARLY_DROP_H = 0x0163;                      /*early_drop_high*/

        /// <summary>
        /// Builds a security descriptor in unmanaged memory, stores it in securityAttributes, and
        /// creates a paging-file-backed mapping of bufSize bytes named fileName, returning its
        /// handle through hFile. bufSize must be at least Marshal.SizeOf(PRP_VALUE), because
        /// UpdateSharedMemory maps and writes that many bytes. The descriptor memory is owned
        /// through securityAttributes.lpSecurityDescriptor until CloseSharedMemory frees it, so the
        /// caller has to keep that struct and later pass it there.
        /// </summary>
        public void CreateSharedMemory(ref IntPtr hFile, string fileName, int bufSize, ref Win32.SECURITY_ATTRIBUTES securityAttributes)
        {
            IntPtr pSD = IntPtr.Zero; // Security descriptor.
            Win32.SECURITY_DESCRIPTOR secDescStructure = new Win32.SECURITY_DESCRIPTOR();

            // The buffer is sized from the marshaled size of the managed descriptor struct. It is
            // not freed here because its address is handed back to the caller inside
            // securityAttributes.
            pSD = Marshal.AllocHGlobal(Marshal.SizeOf(secDescStructure));
            Marshal.StructureToPtr(secDescStructure, pSD, true);

            // InitializeSecurityDescriptor has to run before the DACL is set, since the Win32 DACL
            // call expects an initialized descriptor of the given revision.
            Win32.InitializeSecurityDescriptor(pSD, Win32.SECURITY_DESCRIPTOR_REVISION);
            // Marks the DACL as present, passes a null pointer for the access list, and leaves the
            // defaulted flag off.
            Win32.SetSecurityDescriptorDacl(pSD, true, IntPtr.Zero, false);
            // nLength has to hold the marshaled size of the struct for the Win32 call to read the
            // attributes. Setting bInheritHandle to false keeps child processes from inheriting
            // the mapping handle.
            securityAttributes.nLength = Marshal.SizeOf(securityAttributes);
            securityAttributes.bInheritHandle = false;
            securityAttributes.lpSecurityDescriptor = pSD;

            // Passing INVALID_HANDLE_VALUE as the file handle backs the mapping with the paging
            // file instead of a disk file. The size is given as high part 0 and low part bufSize.
            // If a mapping named fileName already exists, CreateFileMapping returns a handle to
            // that existing object instead of creating a new one.
            hFile = Win32.CreateFileMapping(Win32.INVALID_HANDLE_VALUE, ref securityAttributes, Win32.PAGE_READWRITE, 0, bufSize, fileName);
        }


        /// <summary>
        /// Copies one PRP_VALUE into the start of the mapping behind hFile in four steps: map a
        /// view of Marshal.SizeOf(prpValue) bytes, marshal the struct into a temporary unmanaged
        /// buffer, copy that buffer into the view, then unmap and free. Each call overwrites the
        /// whole previous snapshot. Readers see the new bytes through their own views of the same
        /// named mapping. hFile must come from CreateSharedMemory with a bufSize of at least 336.
        /// </summary>
        public void UpdateSharedMemory(IntPtr hFile, PRP_VALUE prpValue)
        {
            IntPtr ptr = IntPtr.Zero;
            IntPtr unmanagedPointer = IntPtr.Zero;

            // The view starts at offset 0 and covers only the struct's size, so any bytes the
            // mapping holds beyond that size are left as they were.
            ptr = Win32.MapViewOfFile(hFile, 0x1F, 0, 0, (UInt32)(Marshal.SizeOf(prpValue)));
            // A separate unmanaged buffer is used because StructureToPtr converts the managed
            // struct into its marshaled byte layout, and only those raw bytes go into the view.
            unmanagedPointer = Marshal.AllocHGlobal(Marshal.SizeOf(prpValue));
            Marshal.StructureToPtr(prpValue, unmanagedPointer, true);
            Win32.MemCopy(ptr, unmanagedPointer, (UInt32)(Marshal.SizeOf(prpValue)));
            // The view is released before the temporary buffer is freed. The written bytes stay in
            // the mapping object for as long as any handle or view to it remains open.
            Win32.UnmapViewOfFile(ptr);
            if (unmanagedPointer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(unmanagedPointer);
            }
        }

        /// <summary>
        /// Releases the security descriptor memory that CreateSharedMemory stored in
        /// securityAttributes. LocalFree pairs with Marshal.AllocHGlobal, which allocates from the
        /// local heap on Windows.
        /// </summary>
        public void CloseSharedMemory(IntPtr hFile, Win32.SECURITY_ATTRIBUTES securityAttributes)
        {
            // A zero pointer means no descriptor was attached to the attributes, so nothing is
            // freed.
            if (securityAttributes.lpSecurityDescriptor != IntPtr.Zero)
            {
                Win32.LocalFree(securityAttributes.lpSecurityDescriptor);
            }
        }
        /// <summary>
        /// Swaps the two bytes of a 16-bit word, and every counter register passes through it
        /// before use. Example: 0x3412 (13330) becomes 0x1234 (4660), and 0x00FF becomes 0xFF00.
        /// Applying it twice returns the original value.
        /// </summary>
        public UInt16 ReverseBytes(UInt16 value)
        {
            return (UInt16)((value & 0xFFU) << 8 | (value & 0xFF00U) >> 8);
        }

        /// <summary>
        /// Returns the constant 1 on every call without querying the device.
        /// </summary>
        public byte GetCardIndex()
        {
            byte cardIndex = 1;
            return cardIndex;
        }

        /// <summary>
        /// Reads the interlink port's good-octets receive counter as two halves, low at 0x0100 and
        /// then high at 0x0101, byte-swaps each and joins them as high shifted left 16 plus low.
        /// Example: raw low 0x3412 and raw high 0x0200 swap to 4660 and 2, giving 2 × 65536 + 4660
        /// = 135732. No cap is applied here.
        /// </summary>
        public uint GetRxGoodOctetsI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            // Both reads use the same rxCounter variable, so the low half must be swapped into
            // rxCountLow before the high read overwrites it.
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_GOOD_OCTETS_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            // Each getter prints three console lines per call, for the low half, the high half and
            // the total. The extra \n in each format string adds a blank line after every one.
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_GOOD_OCTETS_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            // The (uint) cast comes before the shift so that a high word of 0x8000 or more is not
            // shifted as a signed int. The sum cannot overflow, since 0xFFFF0000 + 0xFFFF =
            // 0xFFFFFFFF.
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Works like the interlink variant but passes PORTSEL_PORTA (0x04). Example: raw halves of
        /// 0xFFFF both swap to 0xFFFF, giving 4294967295, which is returned unchanged because this
        /// getter has no cap.
        /// </summary>
        public uint GetRxGoodOctetsA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_GOOD_OCTETS_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_GOOD_OCTETS_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B variant using PORTSEL_PORTB (0x08). Raw low 0x0100 swaps to 1 and raw high 0x0000
        /// stays 0, so the result is 1.
        /// </summary>
        public uint GetRxGoodOctetsB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_GOOD_OCTETS_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_GOOD_OCTETS_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink bad-octets counter from 0x0102/0x0103 and applies a cap: any joined
        /// value above 805306368 (0x30000000) is returned as 0. Example: swapped high 0x3000 with
        /// low 0 gives exactly 805306368, which is kept. High 0x3000 with low 1 gives 805306369,
        /// which becomes 0.
        /// </summary>
        public uint GetRxBadOctetsI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_BAD_OCTETS_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_BAD_OCTETS_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);

            // After this replacement, the caller cannot tell a capped reading from a genuine zero
            // count.
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }

            return rxCount;
        }

        /// <summary>
        /// Port A bad octets with the same cap. Example: swapped high 0x1000 and low 0x0010 join to
        /// 268435472, which is below the cap and is returned.
        /// </summary>
        public uint GetRxBadOctetsA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_BAD_OCTETS_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_BAD_OCTETS_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            // Any swapped high word of 0x3001 or more exceeds the cap on its own, whatever the low
            // half holds.
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port B bad octets with the same cap. A swapped high word of 0x4000 alone gives
        /// 1073741824, which is above 805306368, so the method returns 0.
        /// </summary>
        public uint GetRxBadOctetsB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_BAD_OCTETS_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_BAD_OCTETS_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountB : rxCount = {0}\n", rxCount);
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink unicast receive counter from 0x0104/0x0105 with the 805306368 cap.
        /// Swapped high 0x2FFF and low 0xFFFF join to 805306367, just under the cap, and are
        /// returned.
        /// </summary>
        public uint GetRxUnicastI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_UNICAST_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_UNICAST_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port A unicast receive with the same cap. When the high word is zero the result is at
        /// most 65535, far below the cap.
        /// </summary>
        public uint GetRxUnicastA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_UNICAST_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_UNICAST_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port B unicast receive with the same cap. A raw high register of 0x0030 swaps to 0x3000
        /// and alone gives 805306368, which is still kept because the test is strictly greater
        /// than.
        /// </summary>
        public uint GetRxUnicastB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_UNICAST_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_UNICAST_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountB : rxCount = {0}\n", rxCount);
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink broadcast receive counter from 0x0106/0x0107 with the 805306368 cap.
        /// Raw low 0x0A00 swaps to 10 and raw high 0x0100 swaps to 1, giving 65546.
        /// </summary>
        public uint GetRxBroadcastI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_BROADCAST_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_BROADCAST_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port A broadcast receive with the same cap. A swapped high word of 0xFFFF makes the
        /// result at least 4294901760, which the cap turns into 0.
        /// </summary>
        public uint GetRxBroadcastA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_BROADCAST_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_BROADCAST_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port B broadcast receive with the same cap. ReverseBytes of 0 is 0, so a register pair
        /// reading zero returns 0 as is.
        /// </summary>
        public uint GetRxBroadcastB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_BROADCAST_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_BROADCAST_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountB : rxCount = {0}\n", rxCount);
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink multicast receive counter from 0x0108/0x0109 with the 805306368 cap.
        /// Swapped halves high 3 and low 7 give 3 × 65536 + 7 = 196615.
        /// </summary>
        public uint GetRxMulticastI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_MULTICAST_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_MULTICAST_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port A multicast receive with the same cap. The high read at 0x0109 is made after the
        /// low read at 0x0108.
        /// </summary>
        public uint GetRxMulticastA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_MULTICAST_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_MULTICAST_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port B multicast receive, using the same offsets and cap, selected by 0x08.
        /// </summary>
        public uint GetRxMulticastB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_MULTICAST_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_MULTICAST_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountB : rxCount = {0}\n", rxCount);
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink undersize receive counter from 0x010A/0x010B. Unlike the octet and
        /// cast-type counters above it, no cap applies, so the full 32-bit range passes. Swapped
        /// high 0 and low 42 give 42.
        /// </summary>
        public uint GetRxUndersizedI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_UNDERSIZE_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_UNDERSIZE_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port A undersize counter, uncapped. A raw low register of 0x2A00 swaps to 42.
        /// </summary>
        public uint GetRxUndersizedA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_UNDERSIZE_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_UNDERSIZE_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B undersize counter, uncapped, read through PORTSEL_PORTB. A swapped high 0xFFFF
        /// and low 0xFFFF give 4294967295, which is returned unchanged.
        /// </summary>
        public uint GetRxUndersizedB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_UNDERSIZE_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_UNDERSIZE_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink fragments receive counter from 0x010C/0x010D with no cap. Swapped
        /// high 0x0001 and low 0x8000 give 65536 + 32768 = 98304.
        /// </summary>
        public uint GetRxFragmentsI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_FRAGMENTS_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_FRAGMENTS_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port A fragments counter, uncapped. A raw high register of 0x0001 swaps to 0x0100, which
        /// contributes 256 × 65536 = 16777216.
        /// </summary>
        public uint GetRxFragmentsA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_FRAGMENTS_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_FRAGMENTS_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B fragments counter, uncapped, using the same offsets and join as the other two
        /// ports.
        /// </summary>
        public uint GetRxFragmentsB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_FRAGMENTS_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_FRAGMENTS_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink oversize receive counter from 0x010E/0x010F with no cap. Swapped low
        /// 0xFFFF with high 0 gives 65535.
        /// </summary>
        public uint GetRxOversizeI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_OVERSIZE_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_OVERSIZE_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port A oversize counter, uncapped. Swapped high 5 and low 5 give 327685.
        /// </summary>
        public uint GetRxOversizeA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_OVERSIZE_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_OVERSIZE_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B oversize counter, uncapped, selected with 0x08.
        /// </summary>
        public uint GetRxOversizeB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_OVERSIZE_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_OVERSIZE_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink jabber receive counter from 0x0110/0x0111, uncapped. Swapped high 1
        /// and low 1 give 65537.
        /// </summary>
        public uint GetRxJabberI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_JABBER_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_JABBER_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port A jabber counter, uncapped. A raw low register of 0x0001 swaps to 256.
        /// </summary>
        public uint GetRxJabberA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_JABBER_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_JABBER_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B jabber counter, uncapped, with the same two reads and join.
        /// </summary>
        public uint GetRxJabberB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_JABBER_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_JABBER_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink receive error counter from 0x0112/0x0113 with a lower cap than the
        /// other capped getters: results above 1179648 (0x00120000) become 0. Example: swapped high
        /// 18 and low 0 give exactly 1179648, which is kept. High 18 and low 1 give 1179649, which
        /// becomes 0.
        /// </summary>
        public uint GetRxErrI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_ERR_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_ERR_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            // Any swapped high word of 19 or more exceeds the cap whatever the low half holds,
            // since 19 × 65536 = 1245184.
            if (rxCount > 1179648)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port A receive errors with the same 1179648 cap. Swapped high 17 and low 65535 join to
        /// 1179647, which is returned as is.
        /// </summary>
        public uint GetRxErrA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_ERR_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_ERR_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            if (rxCount > 1179648)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port B receive errors with the same cap. Swapped halves high 0 and low 500 give 500.
        /// </summary>
        public uint GetRxErrB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_ERR_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_ERR_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountB : rxCount = {0}\n", rxCount);
            if (rxCount > 1179648)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink CRC receive counter from 0x0114/0x0115 and returns it without any
        /// cap. Swapped high 2 and low 0 give 131072.
        /// </summary>
        public uint GetRxCrcI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_CRC_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_CRC_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port A CRC counter, uncapped. A raw low register of 0x6400 swaps to 100.
        /// </summary>
        public uint GetRxCrcA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_CRC_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_CRC_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B CRC counter, uncapped, read through 0x08.
        /// </summary>
        public uint GetRxCrcB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_CRC_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_CRC_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink RX_64 counter at 0x0116/0x0117, uncapped. Swapped high 0 and low 64
        /// give 64.
        /// </summary>
        public uint GetRx64I(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_64_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_64_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port A RX_64 counter, uncapped. Swapped high 0x0010 and low 0 give 1048576.
        /// </summary>
        public uint GetRx64A(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_64_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_64_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B RX_64 counter, uncapped, using the same pair of offsets.
        /// </summary>
        public uint GetRx64B(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_64_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_64_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink RX_65_127 counter at 0x0118/0x0119, uncapped. Swapped high 1 and low
        /// 0x00FF give 65791.
        /// </summary>
        public uint GetRx65_127I(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_65_127_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_65_127_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port A RX_65_127 counter, uncapped. A raw high register of 0x0200 swaps to 2, which
        /// contributes 131072.
        /// </summary>
        public uint GetRx65_127A(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_65_127_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_65_127_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B RX_65_127 counter, uncapped.
        /// </summary>
        public uint GetRx65_127B(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_65_127_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_65_127_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink RX_128_255 counter at 0x011A/0x011B, uncapped. Swapped high 0 and
        /// low 0x1000 give 4096.
        /// </summary>
        public uint GetRx128_255I(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_128_255_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_128_255_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port A RX_128_255 counter, uncapped. Swapped high 3 and low 3 give 196611.
        /// </summary>
        public uint GetRx128_255A(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_128_255_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_128_255_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B RX_128_255 counter, uncapped, selected with PORTSEL_PORTB.
        /// </summary>
        public uint GetRx128_255B(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_128_255_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_128_255_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink RX_256_511 counter at 0x011C/0x011D, uncapped. Swapped high 0 and
        /// low 12345 give 12345.
        /// </summary>
        public uint GetRx256_511I(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_256_511_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_256_511_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port A RX_256_511 counter, uncapped. A raw low register of 0x0A00 swaps to 10.
        /// </summary>
        public uint GetRx256_511A(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_256_511_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_256_511_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B RX_256_511 counter, uncapped.
        /// </summary>
        public uint GetRx256_511B(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_256_511_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_256_511_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink RX_512_1023 counter at 0x011E/0x011F, uncapped. Swapped high 0x0100
        /// and low 0 give 16777216.
        /// </summary>
        public uint GetRx512_1023I(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_512_1023_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_512_1023_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port A RX_512_1023 counter, uncapped. Swapped high 7 and low 1 give 458753.
        /// </summary>
        public uint GetRx512_1023A(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_512_1023_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_512_1023_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B RX_512_1023 counter, uncapped, using the same pair of offsets.
        /// </summary>
        public uint GetRx512_1023B(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_512_1023_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_512_1023_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink RX_1024_1536 counter at 0x0120/0x0121, uncapped. Swapped high 0 and
        /// low 1536 give 1536.
        /// </summary>
        public uint GetRx1024_1536I(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_1024_1536_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_1024_1536_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port A RX_1024_1536 counter, uncapped. A raw low register of 0x0006 swaps to 0x0600,
        /// which is 1536.
        /// </summary>
        public uint GetRx1024_1536A(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_1024_1536_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_1024_1536_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B RX_1024_1536 counter, uncapped.
        /// </summary>
        public uint GetRx1024_1536B(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_1024_1536_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_1024_1536_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink RX_HSRPRP counter at 0x0122/0x0123 and applies the 805306368 cap
        /// used by the octet and cast-type counters. Swapped high 0x0100 and low 0 give 16777216,
        /// which is kept.
        /// </summary>
        public uint GetRxHsrPrpI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_HSRPRP_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_HSRPRP_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            // The cap is the same strictly-greater test as above, so 805306368 itself passes and
            // 805306369 becomes 0.
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port A RX_HSRPRP counter with the same cap. Swapped high 0x3001 and low 0 give
        /// 805371904, which the cap turns into 0.
        /// </summary>
        public uint GetRxHsrPrpA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_HSRPRP_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_HSRPRP_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port B RX_HSRPRP counter with the same cap, read through 0x08.
        /// </summary>
        public uint GetRxHsrPrpB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_HSRPRP_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_HSRPRP_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountB : rxCount = {0}\n", rxCount);
            if (rxCount > 805306368)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink RX_WRONGLAN counter at 0x0124/0x0125 with no cap. Swapped high 0 and
        /// low 3 give 3.
        /// </summary>
        public uint GetRxWrongLanI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_WRONGLAN_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_WRONGLAN_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port A RX_WRONGLAN counter, uncapped. Swapped high 0x0020 and low 0 give 2097152.
        /// </summary>
        public uint GetRxWrongLanA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_WRONGLAN_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_WRONGLAN_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Port B RX_WRONGLAN counter, uncapped.
        /// </summary>
        public uint GetRxWrongLanB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_WRONGLAN_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_WRONGLAN_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountB : rxCount = {0}\n", rxCount);
            return rxCount;
        }

        /// <summary>
        /// Reads the interlink RX_DUPLICATE counter at 0x0126/0x0127 and applies the lower 1179648
        /// cap shared with the receive error getters. Swapped high 10 and low 10 give 655370, which
        /// is kept.
        /// </summary>
        public uint GetRxDuplicateI(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_DUPLICATE_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_RX_DUPLICATE_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            // A swapped high word of 18 passes only while the low half is 0. Any larger high word
            // always yields 0.
            if (rxCount > 1179648)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port A RX_DUPLICATE counter with the same 1179648 cap. Swapped high 0x0100 gives
        /// 16777216, which becomes 0.
        /// </summary>
        public uint GetRxDuplicateA(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_DUPLICATE_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_RX_DUPLICATE_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountA : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountA : rxCount = {0}\n", rxCount);
            if (rxCount > 1179648)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// Port B RX_DUPLICATE counter with the same cap, read through PORTSEL_PORTB.
        /// </summary>
        public uint GetRxDuplicateB(byte slaveAddr)
        {
            uint rxCount = 0;
            ushort rxCountLow = 0;
            ushort rxCountHigh = 0;


            ushort rxCounter = 0;
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_DUPLICATE_L, ref rxCounter);
            rxCountLow = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountLow = {0}\n", rxCountLow);
            _GetRxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_RX_DUPLICATE_H, ref rxCounter);
            rxCountHigh = ReverseBytes(rxCounter);
            Console.WriteLine("GetRxErrCountB : rxCountHigh = {0}\n", rxCountHigh);
            rxCount = ((uint)rxCountHigh << 16) + rxCountLow;
            Console.WriteLine("GetRxErrCountB : rxCount = {0}\n", rxCount);
            if (rxCount > 1179648)
            {
                rxCount = 0;
            }
            return rxCount;
        }

        /// <summary>
        /// The transmit counterpart of the receive getters: two _GetTxCount reads, 0x0140 and then
        /// 0x0141, on the interlink port, swapped and joined the same way, with no cap. Swapped
        /// high 1 and low 0x0400 give 66560.
        /// </summary>
        public uint GetTxOctetsI(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;

            uint txCount = 0;
            // As in the receive getters, txCounter receives both reads, so the low half has to be
            // swapped into txCountLow before the high read overwrites it.
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_TX_OCTETS_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_TX_OCTETS_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            // Example: swapped high 0xFFFF and low 0xFFFF give 4294967295, which is returned
            // unchanged because this getter has no cap.
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);
            return txCount;
        }

        /// <summary>
        /// Port A transmit octets, uncapped. A raw high register of 0x0100 swaps to 1, giving at
        /// least 65536.
        /// </summary>
        public uint GetTxOctetsA(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_TX_OCTETS_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_TX_OCTETS_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);
            return txCount;
        }

        /// <summary>
        /// Port B transmit octets, uncapped, read through 0x08.
        /// </summary>
        public uint GetTxOctetsB(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_TX_OCTETS_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_TX_OCTETS_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountB : txCount = {0}\n", txCount);
            return txCount;
        }

        /// <summary>
        /// Reads the interlink transmit unicast counter at 0x0142/0x0143 and returns the joined
        /// value as read, with no cap. Swapped high 0x4000 gives 1073741824, which is returned as
        /// is.
        /// </summary>
        public uint GetTxUnicastI(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_TX_UNICAST_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_TX_UNICAST_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);
            return txCount;
        }

        /// <summary>
        /// Port A transmit unicast, capped: results above 805306368 become 0. Swapped high 0x2000
        /// and low 0 give 536870912, which is kept.
        /// </summary>
        public uint GetTxUnicastA(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_TX_UNICAST_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_TX_UNICAST_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);
            // The threshold and the strictly-greater test match those of the receive octet
            // getters.
            if (txCount > 805306368)
            {
                txCount = 0;
            }
            return txCount;
        }

        /// <summary>
        /// Port B transmit unicast with the same 805306368 cap. Swapped high 0x3000 and low 2 give
        /// 805306370, which becomes 0.
        /// </summary>
        public uint GetTxUnicastB(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_TX_UNICAST_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_TX_UNICAST_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountB : txCount = {0}\n", txCount);
            if (txCount > 805306368)
            {
                txCount = 0;
            }
            return txCount;
        }

        /// <summary>
        /// Reads the interlink transmit broadcast counter at 0x0144/0x0145 with the 805306368 cap.
        /// Swapped high 0 and low 900 give 900.
        /// </summary>
        public uint GetTxBroadcastI(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_TX_BROADCAST_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_TX_BROADCAST_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);

            // Only the joined 32-bit total is tested, never each half on its own.
            if (txCount > 805306368)
            {
                txCount = 0;
            }
            return txCount;
        }

        /// <summary>
        /// Port A transmit broadcast with the same cap. Swapped high 0x3000 and low 0 give exactly
        /// 805306368, which is kept.
        /// </summary>
        public uint GetTxBroadcastA(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_TX_BROADCAST_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_TX_BROADCAST_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);

            if (txCount > 805306368)
            {
                txCount = 0;
            }
            return txCount;
        }

        /// <summary>
        /// Port B transmit broadcast with the same cap, selected with 0x08.
        /// </summary>
        public uint GetTxBroadcastB(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_TX_BROADCAST_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_TX_BROADCAST_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountB : txCount = {0}\n", txCount);
            if (txCount > 805306368)
            {
                txCount = 0;
            }
            return txCount;
        }

        /// <summary>
        /// Reads the interlink transmit multicast counter at 0x0146/0x0147 with the 805306368 cap.
        /// Swapped high 4 and low 4 give 262148.
        /// </summary>
        public uint GetTxMulticastI(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_TX_MULTICAST_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_TX_MULTICAST_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);
            if (txCount > 805306368)
            {
                txCount = 0;
            }
            return txCount;
        }

        /// <summary>
        /// Port A transmit multicast with the same cap. Swapped high 0x8000 gives at least
        /// 2147483648, which becomes 0.
        /// </summary>
        public uint GetTxMulticastA(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_TX_MULTICAST_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_TX_MULTICAST_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);
            if (txCount > 805306368)
            {
                txCount = 0;
            }
            return txCount;
        }

        /// <summary>
        /// Port B transmit multicast, using the same offsets and cap.
        /// </summary>
        public uint GetTxMulticastB(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_TX_MULTICAST_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_TX_MULTICAST_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountB : txCount = {0}\n", txCount);
            if (txCount > 805306368)
            {
                txCount = 0;
            }
            return txCount;
        }

        /// <summary>
        /// Reads the interlink TX_HSRPRP counter at 0x0148/0x0149 with no cap, unlike the receive
        /// HSRPRP getters. Swapped high 0 and low 77 give 77.
        /// </summary>
        public uint GetTxHsrPrpI(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_TX_HSRPRP_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_TX_HSRPRP_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);
            return txCount;
        }

        /// <summary>
        /// Port A TX_HSRPRP counter, uncapped. Swapped high 0x3001 gives 805371904, which is
        /// returned unchanged.
        /// </summary>
        public uint GetTxHsrPrpA(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_TX_HSRPRP_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_TX_HSRPRP_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);
            return txCount;
        }

        /// <summary>
        /// Port B TX_HSRPRP counter, uncapped.
        /// </summary>
        public uint GetTxHsrPrpB(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_TX_HSRPRP_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_TX_HSRPRP_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountB : txCount = {0}\n", txCount);
            return txCount;
        }

        /// <summary>
        /// Reads the interlink PRIQ_DROP counter at 0x0160/0x0161 through _GetTxCount, with no cap.
        /// Swapped high 0 and low 1 give 1.
        /// </summary>
        public uint GetPriqDropI(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_PRIQ_DROP_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_PRIQ_DROP_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);
            return txCount;
        }

        /// <summary>
        /// Port A PRIQ_DROP counter, uncapped. A raw low register of 0x0100 swaps to 1.
        /// </summary>
        public uint GetPriqDropA(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_PRIQ_DROP_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_PRIQ_DROP_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);
            return txCount;
        }

        /// <summary>
        /// Port B PRIQ_DROP counter, uncapped, read through 0x08.
        /// </summary>
        public uint GetPriqDropB(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_PRIQ_DROP_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_PRIQ_DROP_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountB : txCount = {0}\n", txCount);
            return txCount;
        }

        /// <summary>
        /// Reads the interlink EARLY_DROP counter at 0x0162/0x0163 through _GetTxCount, with no
        /// cap. Swapped high 2 and low 2 give 131074.
        /// </summary>
        public uint GetEarlyDropI(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_EARLY_DROP_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_INTERLINK_PORT, (short)CNT_CFG_REG_OFFSET_EARLY_DROP_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);
            return txCount;
        }

        /// <summary>
        /// Port A EARLY_DROP counter, uncapped.
        /// </summary>
        public uint GetEarlyDropA(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_EARLY_DROP_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTA, (short)CNT_CFG_REG_OFFSET_EARLY_DROP_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountA : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountA : txCount = {0}\n", txCount);
            return txCount;
        }

        /// <summary>
        /// Port B EARLY_DROP counter, uncapped, using the same offsets.
        /// </summary>
        public uint GetEarlyDropB(byte slaveAddr)
        {
            ushort txCountLow = 0;
            ushort txCountHigh = 0;
            uint txCount = 0;
            ushort txCounter = 0;
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_EARLY_DROP_L, ref txCounter);
            txCountLow = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountLow = {0}\n", txCountLow);
            _GetTxCount(slaveAddr, PORTSEL_PORTB, (short)CNT_CFG_REG_OFFSET_EARLY_DROP_H, ref txCounter);
            txCountHigh = ReverseBytes(txCounter);
            Console.WriteLine("GetTxCountB : txCountHigh = {0}\n", txCountHigh);
            txCount = ((uint)txCountHigh << 16) + txCountLow;
            Console.WriteLine("GetTxCountB : txCount = {0}\n", txCount);
            return txCount;
        }

        public byte GetLinkSpeedA(byte slaveAddr)
        {
            byte linkSpeed = 0;

            return linkSpeed;
        }

        public byte GetLinkSpeedB(byte slaveAddr)
        {
            byte linkSpeed = 0;

            return linkSpeed;
        }

        /// <summary>
        /// Queries the PHY at PHY_ADDR_LANA (4) and keeps only the low byte of the int result, so
        /// 256 becomes 0 and -1 becomes 255.
        /// </summary>
        public byte GetLinkStatusA(byte slaveAddr)
        {
            byte linkStatus = 0;
            linkStatus = (byte)_GetLinkStatus(slaveAddr, PHY_ADDR_LANA);
            return linkStatus;
        }

        /// <summary>
        /// Makes the same query for the PHY at PHY_ADDR_LANB (6), with the same narrowing to a
        /// byte.
        /// </summary>
        public byte GetLinkStatusB(byte slaveAddr)
        {
            byte linkStatus = 0;
            linkStatus = (byte)_GetLinkStatus(slaveAddr, PHY_ADDR_LANB);
            return linkStatus;
        }

        /// <summary>
        /// Returns the SMGII speed value for PHY 4, whatever the local variable's name, narrowed to
        /// its low byte.
        /// </summary>
        public byte GetSmgiiSpeedA(byte slaveAddr)
        {
            byte linkStatus = 0;
            linkStatus = (byte)_GetSmgiiSpeed(slaveAddr, PHY_ADDR_LANA);
            return linkStatus;
        }

        /// <summary>
        /// Returns the SMGII speed value for PHY 6, narrowed the same way.
        /// </summary>
        public byte GetSmgiiSpeedB(byte slaveAddr)
        {
            byte linkStatus = 0;
            linkStatus = (byte)_GetSmgiiSpeed(slaveAddr, PHY_ADDR_LANB);
            return linkStatus;
        }
        /// <summary>
        /// Returns the SMGII link value for PHY 4, keeping only bits 0 to 7 of the native int.
        /// </summary>
        public byte GetSmgiiLinkA(byte slaveAddr)
        {
            byte linkStatus = 0;
            linkStatus = (byte)_GetSmgiiLink(slaveAddr, PHY_ADDR_LANA);
            return linkStatus;
        }

        /// <summary>
        /// Returns the SMGII link value for PHY 6, keeping only bits 0 to 7.
        /// </summary>
        public byte GetSmgiiLinkB(byte slaveAddr)
        {
            byte linkStatus = 0;
            linkStatus = (byte)_GetSmgiiLink(slaveAddr, PHY_ADDR_LANB);
            return linkStatus;
        }

        /// <summary>
        /// Reads the device-wide fiber interrupt status, with no PHY argument, and keeps its low
        /// byte. A native result of 0x1FF becomes 0xFF.
        /// </summary>
        public byte GetFiberInterruptStatus(byte slaveAddr)
        {
            byte linkStatus = 0;
            linkStatus = (byte)_GetFiberInterruptStatus(slaveAddr);
            return linkStatus;
        }

        /// <summary>
        /// Calls _SetFiberOutput for the device first, then _SetAddressStatusRegister with 0 for
        /// PHY 4 and then PHY 6. The native return codes are discarded, so a failing step does not
        /// stop the later ones.
        /// </summary>
        public void SetAddressStatusRegister(byte slaveAddr)
        {
            _SetFiberOutput(slaveAddr);
            _SetAddressStatusRegister(slaveAddr, PHY_ADDR_LANA, 0);
            _SetAddressStatusRegister(slaveAddr, PHY_ADDR_LANB, 0);
        }

        /// <summary>
        /// A select of 0 applies the 1000Base setting to both LAN PHYs, and a select of 1 applies
        /// the 100Base setting. Any other value matches no case and changes nothing. LAN A is set
        /// before LAN B, and no native result is returned.
        /// </summary>
        public void SetSpeedMode(byte slaveAddr, int select)
        {
            switch (select)
            {
                case 0:
                    _SetSpeed1000Base(slaveAddr, PHY_ADDR_LANA);
                    _SetSpeed1000Base(slaveAddr, PHY_ADDR_LANB);
                    break;
                case 1:
                    _SetSpeed100Base(slaveAddr, PHY_ADDR_LANA);
                    _SetSpeed100Base(slaveAddr, PHY_ADDR_LANB);
                    break;
            }
        }

        /// <summary>
        /// Reads the GPIO data once, keeps bits 0 to 2 and maps them to a mode number. A value of
        /// 7, the PRP pattern, gives 1. A value of 4, the HSR pattern, gives 2. Every other value,
        /// including 1 from the FAULT pattern, also gives 1. Example: GPIO data 0x3C masks to 4, so
        /// the method returns 2.
        /// </summary>
        public byte GetCurrMode(byte slaveAddr)
        {
            int currMode = 0;
            int gpioData = 0;
            gpioData = _GetGpioData(slaveAddr, CMD_CODE_GET_GPIO_DATA_LOW);
            // These console lines print the raw word, its masked bits and both reference patterns
            // (7 and 4) on every call.
            Console.WriteLine("gpioData = {0}", gpioData);
            gpioData = gpioData & 0x07;
            Console.WriteLine("gpioData & 0x7 = {0}", (gpioData & 0x07));
            Console.WriteLine("GPIO_MODE_PRP & 0x7 = {0}", (GPIO_MODE_PRP & 0x07));
            Console.WriteLine("GPIO_MODE_HSR & 0x7 = {0}", (GPIO_MODE_HSR & 0x07));

            // Both sides of each comparison are masked, so only bits 0 to 2 matter. When neither
            // pattern matches, the result falls back to 1.
            if (gpioData == (GPIO_MODE_PRP & 0x07)) currMode = 1;
            else if (gpioData == (GPIO_MODE_HSR & 0x07)) currMode = 2;
            else currMode = 1;

            return (byte)currMode;
        }

        /// <summary>
        /// Returns 1 only when bits 0 to 2 of the GPIO data are all set (0xFF &amp; 7 = 7),
        /// otherwise 0. Each mode getter makes its own native read, so calling this and then
        /// GetHsrMode reads the GPIO twice and may see different data.
        /// </summary>
        public byte GetPrpMode(byte slaveAddr)
        {
            int isPrpMode = 0;
            if ((_GetGpioData(slaveAddr, CMD_CODE_GET_GPIO_DATA_LOW) & 0x07) == (GPIO_MODE_PRP & 0x07)) isPrpMode = 1;
            return (byte)isPrpMode;
        }

        /// <summary>
        /// Returns 1 when bits 0 to 2 equal 4, the masked HSR pattern. For example, GPIO data 0xF4
        /// masks to 4 and yields 1, while 0xF6 masks to 6 and yields 0.
        /// </summary>
        public byte GetHsrMode(byte slaveAddr)
        {
            int isHsrMode = 0;
            if ((_GetGpioData(slaveAddr, CMD_CODE_GET_GPIO_DATA_LOW) & 0x07) == (GPIO_MODE_HSR & 0x07)) isHsrMode = 1;
            return (byte)isHsrMode;
        }

        /// <summary>
        /// Returns 1 when bits 0 to 2 equal 1, the masked FAULT pattern 0xF9 &amp; 7. GPIO data
        /// 0x09 qualifies, while 0x0B masks to 3 and does not.
        /// </summary>
        public byte GetFaultyMode(byte slaveAddr)
        {
            int isFaultyMode = 0;
            if ((_GetGpioData(slaveAddr, CMD_CODE_GET_GPIO_DATA_LOW) & 0x07) == (GPIO_MODE_FAULT & 0x07)) isFaultyMode = 1;
            return (byte)isFaultyMode;
        }

        /// <summary>
        /// Passes the native status through unchanged as an int, without the byte narrowing that
        /// the other status getters apply.
        /// </summary>
        public int GetMdioBusStatus(byte slaveAddr)
        {
            return _GetMdioBusStatus(slaveAddr);
        }

        /// <summary>
        /// Configures the GPIO mode for ledIndex before setting its LED value. Both calls receive
        /// ledIndex narrowed to a byte, so 260 becomes 4, and both native results are dropped.
        /// </summary>
        public void SetFaultLed(byte slaveAddr, int ledIndex)
        {
            ConfigureGpioMode(slaveAddr, (byte)ledIndex);
            SetLedValue(slaveAddr, (byte)ledIndex);
        }
    }
}
