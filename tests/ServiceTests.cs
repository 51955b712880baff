/*
 * Exercises the service worker on the sample machine, whose cards sit in slots 0 and 2 (bitmask 5
 * = 0b101). The first test runs a first setup, which records the cards and blocks until the INI's
 * rename status returns to 0. The second shows that a finished setup returns without the settings
 * program. The third applies registry modes and speeds and reads the counters the worker publishes
 * in shared memory. Helpers read and write the INI through the same profile calls the service
 * uses, poll the log, and free the two shared-memory areas afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Utility.ModifyRegistry;
using vellano;
using VellaNoSvc;
using Xunit;

namespace VellaNo.Tests
{
    /// <summary>The service's worker on the sample machine's two cards (slots 0 and 2).</summary>
    public class ServiceTests
    {
        /// <summary>
        /// The tools come from the repository's install folder and are made executable so the
        /// worker can start them from the machine folder.
        /// </summary>
        private static void StartWorker(Machine machine)
        {
            foreach (string tool in new[] { "SetPrpMode.exe", "SetHsrMode.exe", "PRPSupervisionFrame.exe" })
                File.Copy(Path.Combine(Machine.Repository, "install", tool), machine.Folder + tool);
            Machine.Run("chmod", "+x SetPrpMode.exe SetHsrMode.exe PRPSupervisionFrame.exe");
            Worker.Initialize();
            // Set after Initialize, which would otherwise point the worker at the test assembly's
            // folder.
            Worker.folderPath = machine.Folder;
        }

        private static string ReadIni(Machine machine, string section, string key)
        {
            StringBuilder value = new StringBuilder(255);
            Win32Calls.GetPrivateProfileString(section, key, "", value, 255, machine.Ini);
            return value.ToString();
        }

        private static void WriteIni(Machine machine, string section, string key, string value)
        {
            Win32Calls.WritePrivateProfileString(section, key, value, machine.Ini);
        }

        /// <summary>
        /// Polls every 100 ms for up to 20 s. The final check lets a condition met at the deadline
        /// still count.
        /// </summary>
        private static bool WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 20000)
                Thread.Sleep(100);
            return done();
        }

        private static string Log()
        {
            if (Worker.logger.LogPath == null)
                return "";
            // FileShare.ReadWrite allows reading while the logger keeps the file open. The log is
            // read as UTF-16.
            using (FileStream log = new FileStream(Worker.logger.LogPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(log, Encoding.Unicode).ReadToEnd();
        }

        private static uint Published(int slot, string field)
        {
            // The test reads each named mapping as a file under /dev/shm. A byte field gives one
            // byte, and any other field is read as four bytes.
            byte[] bytes = File.ReadAllBytes("/dev/shm/VellaNoPrpValue" + slot);
            int offset = (int)Marshal.OffsetOf(typeof(VellaNoClass.PRP_VALUE), field);
            return typeof(VellaNoClass.PRP_VALUE).GetField(field).FieldType == typeof(byte) ? bytes[offset] : BitConverter.ToUInt32(bytes, offset);
        }

        /// <summary>
        /// Only slots 0 and 2 hold cards, so only their files exist.
        /// </summary>
        private static void CloseWorker()
        {
            Worker.CloseSharedMemory();
            File.Delete("/dev/shm/VellaNoPrpValue0");
            File.Delete("/dev/shm/VellaNoPrpValue2");
        }

        [Fact]
        public void FirstSetupRecordsTheCardsAndWaitsForTheRename()
        {
            using (Machine machine = new Machine())
            {
                // The shipped INI replaces the sample's and starts a first setup.
                File.Copy(Path.Combine(Machine.Repository, "VellaNoSvc", "PrpHsrConfiguration.ini"), machine.Ini, true);
                StartWorker(machine);
                // Run on its own thread because it blocks until the rename status is cleared.
                Thread configure = new Thread(Worker.ConfigureModuleCards);
                configure.Start();
                try
                {
                    Assert.True(WaitFor(() => Log().Contains("Wait For Rename")));
                    Assert.Equal("1", ReadIni(machine, "DetectPrpStatus", "Status"));
                    Assert.Equal("1", ReadIni(machine, "RenamePrpStatus", "Status"));
                    // BoardIndex carries the same slot bitmask, 5, as ExistModuleCard below.
                    Assert.Equal("5", ReadIni(machine, "PRPCardCount", "BoardIndex"));
                    Assert.Equal("2", ReadIni(machine, "PRPCardCount", "Count"));
                    Assert.Equal(5, Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Selmeria\VellaNo").GetValue("ExistModuleCard"));
                    // Every "Name=value" line after [Location] in the sample must appear in the
                    // written INI, twelve in all.
                    string[] records = File.ReadAllLines(Machine.Sample + "/PrpHsrConfiguration.ini").SkipWhile(line => line != "[Location]").Where(line => line.Contains("=")).ToArray();
                    Assert.Equal(12, records.Length);
                    string[] written = File.ReadAllLines(machine.Ini);
                    Assert.All(records, record => Assert.Contains(record, written));
                    Assert.Contains("VN-SAMPLE1", Log());
                    Assert.Contains("sectionName = VN-SAMPLE1 PrpLanInfo", Log());
                    Assert.Contains("existModuleCard = 0x5", Log());
                    Assert.True(configure.IsAlive);

                    // Clearing the rename status is what lets the blocked configuration finish.
                    WriteIni(machine, "RenamePrpStatus", "Status", "0");

                    Assert.True(configure.Join(5000));
                    Assert.Equal("0", ReadIni(machine, "FirstTimeSetup", "FirstTimeSetup"));
                }
                finally
                {
                    // Keeps clearing the status until the thread ends, so a failed assertion
                    // cannot leave it blocked before the shared memory is closed.
                    while (!configure.Join(500))
                        WriteIni(machine, "RenamePrpStatus", "Status", "0");
                    CloseWorker();
                }
            }
        }

        [Fact]
        public void UnchangedCardsGoOnWithoutTheSettingsProgram()
        {
            using (Machine machine = new Machine())
            {
                // A finished first setup lets ConfigureModuleCards return on the test's own
                // thread.
                WriteIni(machine, "FirstTimeSetup", "FirstTimeSetup", "0");
                StartWorker(machine);

                Worker.ConfigureModuleCards();
                CloseWorker();

                Assert.Equal("0", ReadIni(machine, "DetectPrpStatus", "Status"));
                Assert.Equal("0", ReadIni(machine, "RenamePrpStatus", "Status"));
                Assert.Equal("0", ReadIni(machine, "FirstTimeSetup", "FirstTimeSetup"));
                Assert.Contains("don't need to run VellaNoLanSetting UI", Log());
            }
        }

        [Fact]
        public void EachPassAppliesTheSettingsAndPublishesTheCounters()
        {
            using (Machine machine = new Machine())
            {
                WriteIni(machine, "FirstTimeSetup", "FirstTimeSetup", "0");
                ModifyRegistry settings = new ModifyRegistry();
                // PrpHsrMode2 = 2 selects HSR for slot 2, and SpeedMode0 = 1 selects 100Base for
                // slot 0. The other slot and setting are left absent.
                settings.Write("PrpHsrMode2", 2);
                settings.Write("SpeedMode0", 1);
                StartWorker(machine);
                try
                {
                    Worker.ConfigureModuleCards();

                    Worker.UpdateAllCards();

                    string[] device = machine.Device;
                    Assert.Contains("slot0.gpio 255", device);
                    Assert.Contains("slot2.gpio 252", device);
                    // PrpCard numbers count cards in slot order, so PrpCard1 is the card in slot
                    // 2.
                    Assert.Equal("prp", ReadIni(machine, "Mode", "PrpCard0"));
                    Assert.Equal("hsr", ReadIni(machine, "Mode", "PrpCard1"));
                    // The pass must start the supervision program exactly once.
                    Assert.Single(Process.GetProcessesByName("PRPSupervisionFrame"));
                    Assert.Contains("slot0.speed.4 100", device);
                    // Slot 2 has no speed value, and the test expects 1000 for it.
                    Assert.Contains("slot2.speed.6 1000", device);
                    Assert.Contains("slot0.led 0", device);
                    Assert.Contains("slot2.led 1", device);
                    Assert.Equal(1500u, Published(0, "rxGoodOctetsA"));
                    Assert.Equal(800u, Published(2, "txOctetsB"));
                    // The published mode follows the HSR setting written above.
                    Assert.Equal(2u, Published(2, "currMode"));

                    // Drops one link of slot 2 while leaving the counters in the device file as
                    // they were.
                    machine.SetDevice("slot2.link.6", 0);
                    Worker.UpdateAllCards();

                    Assert.Contains("slot2.led 6", machine.Device);
                    // Each published counter is expected to double after the second pass, 1500 to
                    // 3000 and 800 to 1600.
                    Assert.Equal(3000u, Published(0, "rxGoodOctetsA"));
                    Assert.Equal(1600u, Published(2, "txOctetsB"));
                }
                finally
                {
                    // Killed so that a leftover process cannot break the single-process check of a
                    // later run.
                    foreach (Process process in Process.GetProcessesByName("PRPSupervisionFrame"))
                        process.Kill();
                    CloseWorker();
                }
            }
        }
    }
}
