/*
 * Drives the LAN settings form inside a live message loop. Each test builds a Machine and opens
 * the form on its folder, then selects rows and types names through the form's private controls.
 * It then clicks Apply while a timer closes and records any message boxes. Results are checked in
 * the Machine's wmi.txt text, its ini file and the device FriendlyName values under DeviceKey.
 * Private members are reached by reflection, so the tests depend on the form's field names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using VellaNoLanSetting;
using Xunit;

namespace VellaNo.Tests
{
    /// <summary>The settings program in a real window (Xvfb); message boxes are answered and recorded.</summary>
    public class SettingsProgramTests
    {
        private const string DeviceKey = @"SYSTEM\CurrentControlSet\Enum\PCI\VEN_1D6A&DEV_0001&SUBSYS_00011D6A&REV_01\";
        /// <summary>
        /// Holds the title and text of each message box closed during Apply, in the order the boxes
        /// appeared; xUnit makes a new instance for each test, so each test starts with an empty
        /// list.
        /// </summary>
        private readonly List<string> boxes = new List<string>();

        /// <summary>
        /// Reads a private instance field by name; a wrong name makes GetField return null, and the
        /// call then throws NullReferenceException.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs the message loop until done returns true or 30 seconds pass. On timeout it returns
        /// quietly, and the caller's assertions report the failure.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 30000)
            {
                Application.DoEvents();
                // The 20 ms sleep keeps the loop from spinning while the work started by Load goes
                // on.
                Thread.Sleep(20);
            }
        }

        private static formLanSetting Open(Machine machine)
        {
            formLanSetting form = new formLanSetting();
            // folderPath is set before Show, so the loading that Show starts reads from the
            // Machine's folder.
            typeof(formLanSetting).GetField("folderPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, machine.Folder);
            // Mono raises Load before it records the thread that owns a new form, so a worker started
            // by Load may find no owner; a form whose handle exists before Show has one.
            IntPtr handle = form.Handle;
            form.Show();
            ListView list = Field<ListView>(form, "listView_PrpLanInfo");
            // Loading counts as finished once the list has rows and Apply is enabled.
            Pump(() => list.Items.Count > 0 && Field<Button>(form, "button_apply").Enabled);
            return form;
        }

        private static void Rename(formLanSetting form, int row, string newName)
        {
            // DoEvents lets the selection handlers run before the text changes, so the typed name
            // goes to this row; the first test shows that with no row selected the text changes
            // nothing.
            Field<ListView>(form, "listView_PrpLanInfo").Items[row].Selected = true;
            Application.DoEvents();
            Field<TextBox>(form, "textBox_newName").Text = newName;
        }

        private void Apply(formLanSetting form)
        {
            // A UI-thread timer keeps firing while a modal message box runs its own loop inside
            // PerformClick. Each tick can therefore record and close open boxes, which lets Apply
            // go on.
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
            answer.Tick += delegate
            {
                // MessageBoxForm and msgbox_text are the type and private field behind a message
                // box in this Windows Forms implementation; ToList copies the set because Close
                // changes OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    boxes.Add(box.Text + ": " + Field<string>(box, "msgbox_text"));
                    box.Close();
                }
            };
            answer.Start();
            Field<Button>(form, "button_apply").PerformClick();
            // Stopped only after PerformClick returns, by which time every box the click raised
            // has been closed.
            answer.Stop();
        }

        private static string ReadIni(Machine machine, string section, string key)
        {
            // 255 is both the buffer capacity and the size passed in; a missing key gives the
            // empty default.
            StringBuilder value = new StringBuilder(255);
            formLanSetting.Win32Calls.GetPrivateProfileString(section, key, "", value, 255, machine.Ini);
            return value.ToString();
        }

        private static string FriendlyName(string instance)
        {
            // OpenSubKey returns null for an absent device key, so this then throws
            // NullReferenceException.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DeviceKey + instance))
                return (string)key.GetValue("FriendlyName");
        }

        [Fact]
        public void ListsThePrpLansAndClosingClearsTheRenameStatus()
        {
            using (Machine machine = new Machine())
            {
                // A signed driver with a location and no device class comes first in the scan.
                File.WriteAllText(machine.Folder + "wmi.txt", "[Win32_PnPSignedDriver]\nLocation=PCI bus 9, device 0, function 0\n" + machine.Read("wmi.txt"));
                // Turned on only while the form loads, so any control touched from the load worker
                // throws; it is a static setting, so it is turned off again before other code
                // runs.
                Control.CheckForIllegalCrossThreadCalls = true;
                formLanSetting form = Open(machine);
                Control.CheckForIllegalCrossThreadCalls = false;
                ListView list = Field<ListView>(form, "listView_PrpLanInfo");

                // Each row becomes its cell texts: the first cell, the connection name, the
                // location and the new-name column that Rename fills.
                string[][] rows = list.Items.Cast<ListViewItem>().Select(row => row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text).ToArray()).ToArray();
                Assert.Equal(new[] { "0", "Ethernet 3", "PCI bus 3, device 0, function 0", "" }, rows[0]);
                Assert.Equal(new[] { "2", "Ethernet 4", "PCI bus 5, device 0, function 0", "" }, rows[1]);
                // Only two rows appear; the injected driver entry at PCI bus 9 adds none.
                Assert.Equal(2, rows.Length);

                // With the selection cleared, typing a name changes no row.
                Rename(form, 0, "LAN A");
                // Clearing the selection must detach the text box from row 0, so "LAN B" below
                // leaves row 0 at "LAN A".
                list.Items[0].Selected = false;
                Application.DoEvents();
                Field<TextBox>(form, "textBox_newName").Text = "LAN B";
                Assert.Equal("LAN A", list.Items[0].SubItems[3].Text);

                form.Close();
                // Closing the form writes Status 0 to the RenamePrpStatus section.
                Assert.Equal("0", ReadIni(machine, "RenamePrpStatus", "Status"));
            }
        }

        [Fact]
        public void ApplyRenamesTheConnectionItsDeviceAndItsRecord()
        {
            using (Machine machine = new Machine())
            {
                formLanSetting form = Open(machine);
                Rename(form, 0, "LAN A");

                Apply(form);

                // The connection records in wmi.txt are checked as text: only the first one,
                // Ethernet 3, is renamed.
                string repository = machine.Read("wmi.txt");
                Assert.Contains("NetConnectionID=LAN A\n", repository);
                Assert.DoesNotContain("NetConnectionID=Ethernet 3\n", repository);
                Assert.Contains("NetConnectionID=Ethernet 4\n", repository);
                // The renamed row's device gets the new name in parentheses, while the other
                // device keeps its numbered name.
                Assert.Equal("PRP Network Adapter (LAN A)", FriendlyName("4&20B3&0&0018"));
                Assert.Equal("PRP Network Adapter #2", FriendlyName("4&20B5&0&0028"));
                // The ini keeps one PrpNetName entry per listed row, in row order.
                Assert.Equal("LAN A", ReadIni(machine, "PrpNetName", "PrpLan0"));
                Assert.Equal("Ethernet 4", ReadIni(machine, "PrpNetName", "PrpLan1"));
                Assert.Equal(new[]
                {
                    "Setting Information: Change Network Connection Name and Firendly Name of Device Manager Successfully!!",
                    "Setting Information: Please Restart the Computer."
                }, boxes);
                // A successful Apply closes and disposes the form.
                Assert.True(form.IsDisposed);
                Assert.Equal("0", ReadIni(machine, "RenamePrpStatus", "Status"));
            }
        }

        [Theory]
        [InlineData("LAN*A", null, "A connection name cannot contain any of the following characters: :*<>?|`")]
        [InlineData("LAN X", "LAN X", "A connection name cannot be same")]
        public void ApplyRefusesAForbiddenOrRepeatedName(string firstName, string secondName, string error)
        {
            using (Machine machine = new Machine())
            {
                string repository = machine.Read("wmi.txt");
                formLanSetting form = Open(machine);
                Rename(form, 0, firstName);
                // With secondName set, the second row gets the same name as the first, which makes
                // the duplicate case.
                if (secondName != null)
                    Rename(form, 1, secondName);

                Apply(form);

                // A refused Apply shows one error box and changes nothing in the repository, the
                // device name or the ini.
                Assert.Equal(new[] { "Error: " + error }, boxes);
                Assert.Equal(repository, machine.Read("wmi.txt"));
                Assert.Equal("PRP Network Adapter", FriendlyName("4&20B3&0&0018"));
                Assert.Equal("Ethernet 3", ReadIni(machine, "PrpNetName", "PrpLan0"));
                // The form stays open after an error, so it is closed here.
                Assert.False(form.IsDisposed);
                form.Close();
            }
        }
    }
}
