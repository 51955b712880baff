/*
 * Builds a throwaway copy of the sample machine for each test. It copies the device, WMI and INI
 * files into a new temporary folder, points MXGPIO_DEVICE and WMI_REPOSITORY at them, makes the
 * folder the working directory and reloads the registry keys from the sample's values.xml files.
 * These are process-wide changes, so test parallelization is turned off for the assembly. Dispose
 * restores the old working directory and deletes the folder. The registry is left as it is and is
 * reset by the next Machine.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VellaNo.Tests
{
    /// <summary>
    /// A private copy of the sample machine of stubs/sample in a new folder, which becomes the
    /// working directory; the stand-ins are pointed at its files.
    /// </summary>
    public class Machine : IDisposable
    {
        /// <summary>
        /// With no drive on Unix, this backslashed prefix forms a plain file name inside the
        /// working folder.
        /// </summary>
        public const string WindowsFolder = "C:\\Program Files\\Selmeria\\VellaNoHsr\\";
        public static readonly string Repository = FindRepository();
        public static readonly string Sample = Path.Combine(Repository, "stubs", "sample");
        /// <summary>
        /// Ends in a slash so that file names can be appended by concatenation. The "N" format
        /// gives 32 hex digits without dashes.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "vellano-" + Guid.NewGuid().ToString("N")) + "/";
        private readonly string oldDirectory = Directory.GetCurrentDirectory();

        public Machine()
        {
            Directory.CreateDirectory(Folder);
            foreach (string file in new[] { "device.txt", "wmi.txt", "PrpHsrConfiguration.ini" })
                File.Copy(Path.Combine(Sample, file), Folder + file);
            Environment.SetEnvironmentVariable("MXGPIO_DEVICE", Folder + "device.txt");
            Environment.SetEnvironmentVariable("WMI_REPOSITORY", Folder + "wmi.txt");
            Directory.SetCurrentDirectory(Folder);
            LoadRegistry();
        }

        /// <summary>Replaces the test registry's keys with the sample machine's.</summary>
        private static void LoadRegistry()
        {
            // With false, a missing key is no error, so a first run on an empty registry works.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\SELMERIA", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Enum\PCI", false);
            string root = Path.Combine(Sample, "registry", "LocalMachine");
            foreach (string file in Directory.GetFiles(root, "values.xml", SearchOption.AllDirectories))
            {
                // The key path is the folder below root. For example,
                // root/SOFTWARE/SELMERIA/values.xml becomes SOFTWARE\SELMERIA, with the +1
                // dropping the separator.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Path.GetDirectoryName(file).Substring(root.Length + 1).Replace('/', '\\')))
                {
                    foreach (XElement value in XDocument.Load(file).Root.Elements("value"))
                        key.SetValue((string)value.Attribute("name"), (string)value.Attribute("type") == "int" ? (object)int.Parse(value.Value) : value.Value);
                }
            }
        }

        public string Ini => Folder + "PrpHsrConfiguration.ini";

        public string Read(string file) => File.ReadAllText(Folder + file);

        /// <summary>Sets one value of the device file, as a card would change it.</summary>
        public void SetDevice(string key, long value)
        {
            string[] lines = File.ReadAllLines(Folder + "device.txt");
            // The trailing space keeps "slot2.link.6" from also matching "slot2.link.60". The
            // changed line moves to the end of the file.
            File.WriteAllLines(Folder + "device.txt", lines.Where(line => !line.StartsWith(key + " ")).Concat(new[] { key + " " + value }));
        }

        public string[] Device => File.ReadAllLines(Folder + "device.txt");

        public static void Run(string command, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false }))
                process.WaitForExit();
        }

        private static string FindRepository()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // TrimEnd strips the trailing slash so each step goes up one level, as in
            // /r/tests/bin/ to /r/tests. At the root, GetDirectoryName gives null and Path.Combine
            // then throws.
            while (!Directory.Exists(Path.Combine(folder, "stubs", "sample")))
                folder = Path.GetDirectoryName(folder.TrimEnd('/'));
            return folder;
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(oldDirectory);
            Directory.Delete(Folder, true);
        }
    }
}
