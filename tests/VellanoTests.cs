/*
 * Checks VellaNoClass against the Machine's device file. Values set for slot2 entries are read
 * back through the card's getters, and the setters are checked by the lines they write. The shared
 * memory test maps a named region, updates it twice and compares its bytes with the same structure
 * marshalled by hand.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using vellano;
using Xunit;

namespace VellaNo.Tests
{
    public class VellanoTests
    {
        /// <summary>
        /// The slot number passed to the card for the entries named slot2 in the device file; Slot2
        /// - 1 reports bus status 0.
        /// </summary>
        private const byte Slot2 = 32 + 2;

        [Fact]
        public void ReadsAndSetsTheCardInTheDeviceFile()
        {
            using (Machine machine = new Machine())
            {
                VellaNoClass card = new VellaNoClass();
                machine.SetDevice("slot2.rx.4.0x0101", 3);
                machine.SetDevice("slot2.link.6", 0);
                machine.SetDevice("slot2.gpio", 0xFC);
                machine.SetDevice("slot2.tx.4.0x0160", 5);
                machine.SetDevice("slot2.tx.4.0x0161", 1);
                machine.SetDevice("slot2.tx.8.0x0162", 7);
                machine.SetDevice("slot2.tx.8.0x0163", 2);

                Assert.Equal(1, card.GetMdioBusStatus(Slot2));
                Assert.Equal(0, card.GetMdioBusStatus(Slot2 - 1));
                // The 0x0101 entry supplies the high 16 bits: 3 << 16 is 196608, so the expected
                // total is 197308.
                Assert.Equal((3u << 16) + 700, card.GetRxGoodOctetsA(Slot2));
                Assert.Equal(1, card.GetLinkStatusA(Slot2));
                Assert.Equal(0, card.GetLinkStatusB(Slot2));
                Assert.Equal(2, card.GetCurrMode(Slot2));
                // These counters join two registers with the second as the high word: 1 and 5 give
                // 65541 for PriqDropA, and 2 and 7 give 131079 for EarlyDropB.
                Assert.Equal((1u << 16) + 5, card.GetPriqDropA(Slot2));
                Assert.Equal((2u << 16) + 7, card.GetEarlyDropB(Slot2));

                // Speed mode 1 writes 100 to both the speed.4 and speed.6 entries, and fault LED 6
                // writes both the led and gpiomode entries.
                card.SetSpeedMode(Slot2, 1);
                card.SetFaultLed(Slot2, 6);

                Assert.Contains("slot2.speed.4 100", machine.Device);
                Assert.Contains("slot2.speed.6 100", machine.Device);
                Assert.Contains("slot2.led 6", machine.Device);
                Assert.Contains("slot2.gpiomode 6", machine.Device);
            }
        }

        [Fact]
        public void CountersPastTheirLimitReadAsZero()
        {
            using (Machine machine = new Machine())
            {
                VellaNoClass card = new VellaNoClass();
                machine.SetDevice("slot2.rx.8.0x0126", 0);
                // A high word of 19 is past the limit, so the whole counter reads 0; at 18 it
                // reads 18 << 16, which is 1179648.
                machine.SetDevice("slot2.rx.8.0x0127", 19);

                Assert.Equal(0u, card.GetRxDuplicateB(Slot2));

                machine.SetDevice("slot2.rx.8.0x0127", 18);

                Assert.Equal(18u << 16, card.GetRxDuplicateB(Slot2));
            }
        }

        [Fact]
        public void PublishesThePrpValueInSharedMemory()
        {
            VellaNoClass card = new VellaNoClass();
            // A new GUID in the name keeps separate runs from sharing one mapping.
            string name = "VellaNoTest" + Guid.NewGuid().ToString("N");
            IntPtr mapping = IntPtr.Zero;
            Win32.SECURITY_ATTRIBUTES attributes = new Win32.SECURITY_ATTRIBUTES();
            VellaNoClass.PRP_VALUE value = new VellaNoClass.PRP_VALUE { cardIndex = 1, rxGoodOctetsA = 123456, txOctetsB = 42, linkStatusA = 1, currMode = 2 };
            // The expected bytes come from marshalling the same value into unmanaged memory, so
            // they follow the structure's real layout and padding.
            int size = Marshal.SizeOf(value);
            byte[] expected = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(value, buffer, false);
            Marshal.Copy(buffer, expected, 0, size);
            Marshal.FreeHGlobal(buffer);
            try
            {
                card.CreateSharedMemory(ref mapping, name, size, ref attributes);
                card.UpdateSharedMemory(mapping, value);
                card.UpdateSharedMemory(mapping, value);

                // On Linux the named mapping appears as a file under /dev/shm, and its first size
                // bytes must equal the marshalled value.
                Assert.Equal(expected, File.ReadAllBytes("/dev/shm/" + name).Take(size).ToArray());
                // Each update unmaps the view it mapped.
                Assert.DoesNotContain(File.ReadAllLines("/proc/self/maps"), line => line.Contains(name));
                card.CloseSharedMemory(mapping, attributes);
            }
            finally
            {
                // Deleting the file in finally removes the mapping even when an assertion fails.
                File.Delete("/dev/shm/" + name);
            }
        }
    }
}
