/*
 * Checks how the model name is chosen and how it selects the INI section listing the model's LANs.
 * Without registry values, the model comes from the WMI baseboard, and the result is stored as
 * SystemConfiguration. A section whose name adds the PCBA version takes precedence once
 * PCBAVersion is set.
 */
using System.IO;
using Microsoft.Win32;
using VellaNoLanSetting;
using VellaNoSvc;
using Xunit;

namespace VellaNo.Tests
{
    /// <summary>How the model, and with it the INI section of the model's LANs, is found.</summary>
    public class ModelNameTests
    {
        /// <summary>
        /// Opened writable and anew on each call, for the reason given in the test below.
        /// </summary>
        private static RegistryKey Selmeria() => Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SELMERIA", true);

        [Fact]
        public void WithoutTheRegistryValueTheBaseBoardGivesTheModelAndIsRemembered()
        {
            using (Machine machine = new Machine())
            {
                // Under Mono a key opened before the program closes the same key may miss the
                // program's later changes, so each step opens the key again.
                Selmeria().DeleteValue("SystemConfiguration");
                // With both values gone, only the WMI baseboard can supply the model.
                Selmeria().DeleteValue("ModelName");
                // ConfigOptions[] makes a string array, with the model expected from its second
                // entry minus the trailing "-rev".
                File.WriteAllText(machine.Folder + "wmi.txt", "[Win32_BaseBoard]\nProduct=BOARD-X\nConfigOptions[]=Board|VN-OTHER-1-rev\n");

                Assert.Equal("VN-OTHER-1", new GetModelName().GetModelNameFromRegistryOrWMI());
                Assert.Equal("VN-OTHER-1", Selmeria().GetValue("SystemConfiguration"));

                // With an option this long, the test expects the baseboard's Product instead.
                File.WriteAllText(machine.Folder + "wmi.txt", "[Win32_BaseBoard]\nProduct=BOARD-X\nConfigOptions[]=Board|A-CONFIG-OPTION-OF-20-OR-MORE\n");
                // Removes the name stored by the first call, which would otherwise be returned
                // again.
                Selmeria().DeleteValue("SystemConfiguration");

                Assert.Equal("BOARD-X", new GetModelName().GetModelNameFromRegistryOrWMI());
            }
        }

        [Fact]
        public void ASectionNamingThePcbaVersionWins()
        {
            using (Machine machine = new Machine())
            {
                // Puts a PCBA 3 section with one LAN ahead of the sample's own sections.
                File.WriteAllText(machine.Ini, "[VN-SAMPLE1 PrpLanInfo PCBA 3]\nCount=1\nLan1=PCI bus 5, device 0, function 0\n" + File.ReadAllText(machine.Ini));
                Worker.Initialize();
                // Must follow Initialize, which sets the folder to the assembly's directory.
                // Pointing it here makes the card code read the copy that holds the added section.
                Worker.folderPath = machine.Folder;
                ConfigModuleCard configModuleCard = new ConfigModuleCard();

                configModuleCard.GetOnBoardLan();
                // Without PCBAVersion, the sample's own section applies, listing four LANs.
                Assert.Equal(4, configModuleCard.GetPrpLanCount());

                Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SELMERIA", true).SetValue("PCBAVersion", 3);
                configModuleCard.GetOnBoardLan();
                // The same object is read again after PCBAVersion becomes 3, so the count comes
                // from the added section.
                Assert.Equal(1, configModuleCard.GetPrpLanCount());
                Assert.Equal("PCI bus 5, device 0, function 0", configModuleCard.GetPrpLanLocation()[0].ToString());
            }
        }
    }
}
