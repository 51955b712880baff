/*
 * Runs the startPrpLanSetting helper's entry point in-process on a fresh Machine copy and checks
 * what it does with the [DetectPrpStatus] Status value. Status 1 must start the settings program
 * and leave Status at 0. Status 0 must return within five seconds and leave the INI unchanged.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace VellaNo.Tests
{
    public class HelperTests
    {
        private static void RunHelper()
        {
            // The Logger type only locates the helper's assembly. Its Main receives an empty
            // argument array.
            typeof(startPrpLanSetting.Logger).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }

        [Fact]
        public void StatusOneIsResetAndStartsTheSettingsProgram()
        {
            using (Machine machine = new Machine())
            {
                File.WriteAllText(Machine.WindowsFolder + "PrpHsrConfiguration.ini", "[DetectPrpStatus]\nStatus=1\n");
                // On Unix the backslashed name is one file in the working folder. The slashed form
                // is a nested path, so the script is placed under both names.
                string settingsProgram = Machine.WindowsFolder.Replace('\\', '/') + "VellaNoLanSetting.exe";
                Directory.CreateDirectory(Path.GetDirectoryName(settingsProgram));
                // The script writes started.txt into its working directory, which the assertion
                // reads from the machine's folder.
                File.WriteAllText(settingsProgram, "#!/bin/sh\necho started > started.txt\n");
                File.Copy(settingsProgram, Machine.WindowsFolder + "VellaNoLanSetting.exe");
                Machine.Run("chmod", "+x \"" + settingsProgram + "\" \"" + Machine.WindowsFolder + "VellaNoLanSetting.exe\"");

                RunHelper();

                Assert.Equal("started\n", machine.Read("started.txt"));
                Assert.Equal("[DetectPrpStatus]\nStatus=0\n", machine.Read(Machine.WindowsFolder + "PrpHsrConfiguration.ini"));
            }
        }

        [Fact]
        public void StatusZeroEndsWithoutStartingTheSettingsProgram()
        {
            using (Machine machine = new Machine())
            {
                File.WriteAllText(Machine.WindowsFolder + "PrpHsrConfiguration.ini", "[DetectPrpStatus]\nStatus=0\n");
                Stopwatch watch = Stopwatch.StartNew();

                RunHelper();

                // Bounds the run so that a helper waiting for a settings program that is never
                // started would fail the test.
                Assert.InRange(watch.ElapsedMilliseconds, 0, 5000);
                Assert.Equal("[DetectPrpStatus]\nStatus=0\n", machine.Read(Machine.WindowsFolder + "PrpHsrConfiguration.ini"));
            }
        }
    }
}
