/*
 * Lets the user rename the PRP network connections described in PrpHsrConfiguration.ini, read from
 * the executable's folder. On load, a BackgroundWorker resolves the model name, reads on-board LAN
 * locations and PRP card data from the ini, matches them to connection names over WMI and fills
 * the list view on the UI thread. The user selects rows and types new names. Apply validates every
 * name, renames connections with netsh through temporary names, rewrites Device Manager friendly
 * names in the registry and records the new names in the ini. The per-card arrays share one index
 * and are allocated by initPrp before anything fills them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Management;
using System.Text;
using Utility.ModifyRegistry;

namespace VellaNoLanSetting
{
    public partial class formLanSetting : Form
    {
        /// <summary>
        /// Kernel32 imports for named mutexes and INI-file access; the INI calls use the Unicode
        /// entry points.
        /// </summary>
        public class Win32Calls
        {
            /// <summary>
            /// Win32 error code that CreateMutex leaves in GetLastError when the named mutex
            /// already exists.
            /// </summary>
            public const Int32 ERROR_ALREADY_EXISTS = 183;

            //mutex api
            [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            public static extern IntPtr CreateMutex(IntPtr lpMutexAttributes, bool bInitialOwner, string lpName);

            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
            public static extern bool ReleaseMutex(IntPtr hMutex);

            [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            public static extern bool CloseHandle(IntPtr hObject);

            /// <summary>
            /// Creates the file, section or key when absent; every caller here ignores the return
            /// value.
            /// </summary>
            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
            public static extern bool WritePrivateProfileString(String section, String key, String val, String filePath);

            /// <summary>
            /// Copies at most size characters, including the terminator, into retVal and returns
            /// the length; a missing file, section or key yields def, which is always the empty
            /// string here.
            /// </summary>
            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
            public static extern Int32 GetPrivateProfileString(String section, String key, String def, StringBuilder retVal, Int32 size, String filePath);
        }

        public formLanSetting()
        {
            InitializeComponent();
            // BaseDirectory ends with a directory separator, which is what lets folderPath +
            // "PrpHsrConfiguration.ini" form a full path.
            folderPath = System.AppDomain.CurrentDomain.BaseDirectory;
        }

        private System.Windows.Forms.ListView.SelectedListViewItemCollection selectedPrp;
        /// <summary>
        /// Array index of the selected row, found by its location; it equals moduleCardCount when
        /// no location matched.
        /// </summary>
        private int selectPrpNum;

        /// <summary>
        /// Read from [PRPCardCount] Count; it bounds every loop over the per-card arrays, so it
        /// must not exceed prpLanCount.
        /// </summary>
        private int moduleCardCount;

        /// <summary>
        /// Locations of the model's built-in adapters, which GetNetName uses to leave them out of
        /// PRP matching.
        /// </summary>
        private StringBuilder[] onBoardLanLocation;
        private int onBoardLanCount;

        /// <summary>
        /// Length of every per-card array, read from the model's PrpLanInfo section.
        /// </summary>
        private int prpLanCount;

        private string[] prpNetName;
        private string[] prpLanLocation;
        private string[] prpNetFriendlyName;
        private string[] prpPNPDeviceID;
        /// <summary>
        /// Pending names per card, defaulting to "PRPEthernet #n"; FilterSymbol and SameName check
        /// them for every card, whether selected or not.
        /// </summary>
        private string[] prpNetNewName;
        /// <summary>
        /// True for cards whose New Name cell is non-empty; CheckCardUpdate sets it just before
        /// renaming.
        /// </summary>
        private bool[] updatePrpNum;
        /// <summary>
        /// Board positions decoded from the BoardIndex bit mask and shown in the first column.
        /// </summary>
        private int[] prpIndex;

        StringBuilder tempOnBoardLanCount = new StringBuilder(255);
        StringBuilder firstTimeSetup = new StringBuilder(255);
        StringBuilder renamePrpStatus = new StringBuilder(255);
        BackgroundWorker backgroundDetectNetInfo;

        /// <summary>
        /// Serializes the worker's read-and-fill sequence over the shared arrays.
        /// </summary>
        private object thisLock = new Object();
        private string folderPath = string.Empty; 

        /// <summary>
        /// Runs the slow WMI and INI work on a BackgroundWorker so the form can paint while it
        /// loads.
        /// </summary>
        private void formLanSetting_Load(object sender, EventArgs e)
        {
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(formLanSetting_FormClosed);

            #region thread to detect
            backgroundDetectNetInfo = new BackgroundWorker();

            // Allow cancellation
            backgroundDetectNetInfo.WorkerSupportsCancellation = true;

            // Allow for progress updates
            // Wire up a handler for the DoWork event 
            // Don't do any work on the UI thread
            backgroundDetectNetInfo.WorkerReportsProgress = true;
            backgroundDetectNetInfo.DoWork += new DoWorkEventHandler(backgroundDetectNetInfo_DoWork);
            backgroundDetectNetInfo.ProgressChanged += new ProgressChangedEventHandler(backgroundDetectNetInfo_ProgressChanged);

            // Kick off the Async call
            backgroundDetectNetInfo.RunWorkerAsync();
            #endregion
        }
        /// <summary>
        /// The order matters here: on-board locations must be loaded before GetNetName runs inside
        /// GetPrpInfoFromConfig, and initPrp must allocate the arrays before they are filled. An
        /// exception here ends the work before the last Invoke, which leaves the controls disabled.
        /// </summary>
        private void backgroundDetectNetInfo_DoWork(object sender, DoWorkEventArgs e)
        {
            // Resolved outside the lock because it touches only the registry and WMI, not shared
            // fields.
            GetModelName getModelName = new GetModelName();
            string modelName = getModelName.GetModelNameFromRegistryOrWMI();

            lock (thisLock)
            {
                // The form's controls are changed on the UI thread, which owns them and paints them.
                this.Invoke(new MethodInvoker(delegate { this.UseWaitCursor = true; EnableControls(false); }));

                GetOnboardLanInfo(modelName, ref onBoardLanCount, ref onBoardLanLocation);

                initPrp(modelName);
                GetPrpInfoFromConfig();

                // Invoke blocks until the list is filled, so the controls are re-enabled only
                // afterwards.
                this.Invoke(new MethodInvoker(ListPrpLanInfor));

                this.Invoke(new MethodInvoker(delegate { this.UseWaitCursor = false; EnableControls(true); }));
            }
        }
        private void backgroundDetectNetInfo_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        /// <summary>
        /// Reads per-card data from keys PrpLan0, PrpLan1 and so on in three sections, and
        /// GetNetName then fills prpNetName. The buffers are reused, so each value is copied out
        /// with ToString before the next read overwrites it. The Count entry must hold a decimal
        /// integer for Convert.ToInt32.
        /// </summary>
        private void GetPrpInfoFromConfig()
        {
            // Initial PRPCardCount
            StringBuilder prpCardCountTemp = new StringBuilder(255);
            Win32Calls.GetPrivateProfileString("PRPCardCount", "Count", "", prpCardCountTemp, 255, folderPath + "PrpHsrConfiguration.ini");
            moduleCardCount = Convert.ToInt32(prpCardCountTemp.ToString());

            StringBuilder TempLanLocation = new StringBuilder(255);
            StringBuilder TempNetFriendlyName = new StringBuilder(255);
            StringBuilder TempNetName = new StringBuilder(255);
            StringBuilder TempPNPDeviceID = new StringBuilder(255);

            for (int i = 0; i < moduleCardCount; i++)
            {
                // Read Location from PrpHsrConfiguration.ini

                Win32Calls.GetPrivateProfileString("PrpLanLocation", "PrpLan" + i, "", TempLanLocation, 255, folderPath + "PrpHsrConfiguration.ini");
                prpLanLocation[i] = TempLanLocation.ToString();

                Win32Calls.GetPrivateProfileString("PrpNetFriendlyName", "PrpLan" + i, "", TempNetFriendlyName, 255, folderPath + "PrpHsrConfiguration.ini");
                prpNetFriendlyName[i] = TempNetFriendlyName.ToString();

                Win32Calls.GetPrivateProfileString("PrpPNPDeviceID", "PrpLan" + i, "", TempPNPDeviceID, 255, folderPath + "PrpHsrConfiguration.ini");
                prpPNPDeviceID[i] = TempPNPDeviceID.ToString();
            }

            GetNetName();
        }
        private void ListPrpLanInfor()
        {
            int n = 0;
            int tmp = 0;
            int index = 0;

            // Read board index
            StringBuilder boardIndex = new StringBuilder(255);
            Win32Calls.GetPrivateProfileString("PRPCardCount", "BoardIndex", "", boardIndex, 255, folderPath + "PrpHsrConfiguration.ini");
            tmp = Convert.ToInt32(boardIndex.ToString());

            // BoardIndex is a bit mask over bits 0–9, and each set bit's position is stored in
            // ascending order; for example, 5 (binary 101) gives prpIndex[0] = 0 and prpIndex[1] =
            // 2.
            for (n = 0; n <= 9; n++)
            {
                if (((tmp >> n) & 1) == 1)
                {
                    prpIndex[index] = n;
                    index++;
                }
            }

            // set basic style od list view
            listView_PrpLanInfo.View = View.Details;
            listView_PrpLanInfo.GridLines = true;
            listView_PrpLanInfo.LabelEdit = false;
            listView_PrpLanInfo.FullRowSelect = true;

            // Columns are appended, not replaced; column index 3 is the New Name cell that
            // CheckCardUpdate and TextChanged use.
            listView_PrpLanInfo.Columns.Add("PRP Index", 85);
            listView_PrpLanInfo.Columns.Add("Name", 150);
            listView_PrpLanInfo.Columns.Add("Location", 180);
            listView_PrpLanInfo.Columns.Add("New Name", 150);


            // Row i holds card i, an order that CheckCardUpdate relies on.
            for (int i = 0; i < moduleCardCount; i++)
            {
                // Default name, such as "PRPEthernet #1" for i = 0; it is applied only if the
                // row's New Name cell becomes non-empty.
                prpNetNewName[i] = "PRPEthernet #" + Convert.ToString(i + 1);

                ListViewItem lvi = new ListViewItem((prpIndex[i]).ToString());
                lvi.SubItems.Add(prpNetName[i]);
                lvi.SubItems.Add(prpLanLocation[i]);
                // Left empty so that an unselected card is not renamed; selecting the row copies
                // the default into it through TextChanged.
                lvi.SubItems.Add("");

                listView_PrpLanInfo.Items.Add(lvi);
            }
        }
        /// <summary>
        /// Validation covers every card's pending name, including untouched defaults, and returns
        /// before anything changes. Connections are renamed before friendly names and ini entries
        /// are written. prpNetName still holds the old names throughout, because it is not updated
        /// here.
        /// </summary>
        private void button_apply_Click(object sender, EventArgs e)
        {
            if (FilterSymbol() == true)
            {
                MessageBox.Show("A connection name cannot contain any of the following characters: :*<>?|`",
                                              "Error",
                                              MessageBoxButtons.OK,
                                              MessageBoxIcon.Asterisk);
                return;
            }

            if (SameName() == true)
            {
                MessageBox.Show("A connection name cannot be same",
                                              "Error",
                                              MessageBoxButtons.OK,
                                              MessageBoxIcon.Asterisk);
                return;
            }

            //set update flag to true if prp has new name that differ from old name
            CheckCardUpdate();

            // doing process of each temp - up
            RenamePrpNetName(moduleCardCount);

            //change friendly of prp that is set new name
            //rename friendly name and PrpNetName in PrpHsrConfiguration.ini

            for (int i = 0; i < moduleCardCount; i++)
            {
                // Uses the same test as RenamePrpNetName, so the friendly name and ini entry
                // change for exactly the connections netsh was asked to rename.
                if ((updatePrpNum[i] == true) && (string.Compare(prpNetName[i], prpNetNewName[i], false) != 0))
                {
                    ReNamePrpFriendlyName(i);
                    Win32Calls.WritePrivateProfileString("PrpNetName", "PrpLan" + i, prpNetNewName[i], folderPath + "PrpHsrConfiguration.ini");
                }
            }
            Win32Calls.GetPrivateProfileString("RenamePrpStatus", "Status", "", renamePrpStatus, 255, folderPath + "PrpHsrConfiguration.ini");

            // Failures in RenameNet, CreateProcess and ChangeFriendlyName surface only as an
            // unchecked return value or console text, so these messages appear whenever validation
            // passed.
            MessageBox.Show("Change Network Connection Name and Firendly Name of Device Manager Successfully!!",
                                          "Setting Information",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Asterisk);
            MessageBox.Show("Please Restart the Computer.",
                            "Setting Information",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);

            // Closing raises FormClosed, which resets RenamePrpStatus to 0.
            this.Close();
        }

        /// <summary>
        /// Marks card i for update when row i's New Name cell has text, so cards whose row was
        /// never selected stay unchanged.
        /// </summary>
        private void CheckCardUpdate()
        {
            for (int i = 0; i < moduleCardCount; i++)
            {
                if (!listView_PrpLanInfo.Items[i].SubItems[3].Text.Equals(""))
                {
                    updatePrpNum[i] = true;
                }
                else
                {
                    updatePrpNum[i] = false;
                }
            }
        }

        /// <summary>
        /// Compares each pair i &lt; j once, case-sensitively; for three cards that is (0,1), (0,2)
        /// and (1,2), and "LanA" and "lana" count as different.
        /// </summary>
        private bool SameName()
        {
            bool same = false;

            for (int i = 0; i < (moduleCardCount - 1); i++)
            {
                for (int j = (i + 1); j < moduleCardCount; j++)
                {
                    if (string.Compare(prpNetNewName[i], prpNetNewName[j], false) == 0)
                    {
                        same = true;
                    }
                }
            }

            return same;
        }
        /// <summary>
        /// The pattern needs at least one character and rejects : * &lt; &gt; ? | and `, so an empty
        /// name also fails.
        /// </summary>
        private bool FilterSymbol()
        {
            bool filterSymbol = false;
            /* Control such as new line, carriage return, null, or the tilde are not allowed in a connection name. 
             * A connection name cannot contain any of the following characters: :*<>?|`
             */
            string strRegex = @"^[^:*<>?|`]+$";

            for (int i = 0; i < moduleCardCount; i++)
            {

                // One failing name is enough to block the whole apply.
                if (!Regex.Match(prpNetNewName[i], strRegex).Success)
                {
                    filterSymbol = true;
                }
            }
            return filterSymbol;
        }
        /// <summary>
        /// Maps the selected row back to its array index by matching the Location column against
        /// prpLanLocation, case-sensitively; with duplicate locations, the first match wins.
        /// Setting the text box raises TextChanged, which writes the value into the row's New Name
        /// cell.
        /// </summary>
        private void listView_PrpLanInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView_PrpLanInfo.SelectedItems.Count > 0)
            {
                selectedPrp = listView_PrpLanInfo.SelectedItems;

                for (selectPrpNum = 0; selectPrpNum < moduleCardCount; selectPrpNum++)
                {
                    if (string.Compare(selectedPrp[0].SubItems[2].Text, prpLanLocation[selectPrpNum], false) == 0)
                    {
                        break;
                    }
                }

                // No match leaves selectPrpNum at moduleCardCount and the text box unchanged, and
                // TextChanged then ignores edits.
                if (selectPrpNum < moduleCardCount)
                {             
                    textBox_newName.Text = prpNetNewName[selectPrpNum];
                }
            }
        }
        private void textBox_newName_TextChanged(object sender, EventArgs e)
        {
            // selectedPrp stays null until the first selection, and is empty while no row is selected.
            if (selectedPrp != null && selectedPrp.Count > 0 && selectPrpNum < moduleCardCount)
            {
                // Both copies are kept because the cell decides whether the card is updated and
                // the array supplies the name that is used.
                selectedPrp[0].SubItems[3].Text = textBox_newName.Text;
                prpNetNewName[selectPrpNum] = textBox_newName.Text;
            }
        }
        /// <summary>
        /// Two passes keep names from colliding. Swapping A and B first renames A to "tempB" and B
        /// to "tempA", then "tempB" to B and "tempA" to A; renaming A straight to B would meet an
        /// existing B. The parameter hides the field of the same name.
        /// </summary>
        public void RenamePrpNetName(int moduleCardCount)
        {
            string tempPrpName = "temp";

            //change to temp
            for (int i = 0; i < moduleCardCount; i++)
            {
                if (updatePrpNum[i] == true && (string.Compare(prpNetName[i], prpNetNewName[i], false) != 0))
                {
                    RenameNet(prpNetName[i], tempPrpName + prpNetNewName[i]);
                }
            }

            //change from temp
            for (int i = 0; i < moduleCardCount; i++)
            {
                if (updatePrpNum[i] == true && (string.Compare(prpNetName[i], prpNetNewName[i], false) != 0))
                {
                    RenameNet(tempPrpName + prpNetNewName[i], prpNetNewName[i]);
                }
            }
        }
        /// <summary>
        /// Drops everything from the first " (" and appends the new name in parentheses, so
        /// "Adapter X (PRPEthernet #1)" with new name LanA becomes "Adapter X (LanA)".
        /// </summary>
        public void ReNamePrpFriendlyName(int moduleIndex)
        {
            string newname = prpNetNewName[moduleIndex];
            // get pnp device ID
            string instancePath = prpPNPDeviceID[moduleIndex];
            string friendlyName = prpNetFriendlyName[moduleIndex];

            if (friendlyName.IndexOf(" (") != -1)
            {
                friendlyName = friendlyName.Remove(friendlyName.IndexOf(" ("));
            }

            string netfriendlyname = friendlyName + " (" + newname + ")";

            ChangeFriendlyName(instancePath, netfriendlyname);
        }
        /// <summary>
        /// 變更網路配接器，調整連線名稱變數
        /// </summary>
        /// <param name="name">原始連線名稱</param>
        /// <param name="newname">新的連線名稱</param>
        /// <returns>回傳是否設定成功</returns>
        public bool RenameNet(String name, String newname)
        {


            // Equal names, or a double quote in either name, return false without running netsh,
            // because the names are wrapped in quotes on the command line; otherwise it returns
            // true whatever netsh does.
            if (name == newname)
                return false;

            if ((name != null && name.IndexOf('"') != -1) || (newname != null && newname.IndexOf('"') != -1))
                return false;

            // Runs netsh from the system folder with arguments such as interface set interface
            // name="Ethernet 2" newname="tempLanA", waiting up to 30 seconds.
            String netsh = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\netsh.exe";

            // 設定執行等待秒數
            int wait = 30000;

            // 建立程序所需變數。
            // ProcessStartInfo class 可讓您執行各種應用程式，
            // 但是這裡使用於執行檔案或文件的應用程式。
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();

            // Shell 視窗設為隱藏
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // 要執行的檔案
            startInfo.FileName = netsh;
            // 命令列參數，可指定多個參數
            startInfo.Arguments = String.Format("interface set interface name=\"{0}\" newname=\"{1}\"", name, newname);

            // 以CreateProcess()函數建立Process程序
            CreateProcess(startInfo, wait);


            return true;
        }
        /// <summary>
        /// 可直接建立Process的方式來啟動一個外部可執行檔
        /// </summary>
        /// <param name="startInfo">ProcessStartInfo變數設定值</param>
        /// <param name="wait">執行時間(毫秒)</param>
        public void CreateProcess(ProcessStartInfo startInfo, int wait)
        {
            // Waits up to wait milliseconds and then kills a process that is still running; a
            // start failure or other exception is swallowed, and the exit code is never read.
            using (Process p = new Process())
            {
                try
                {
                    // 啟動的應用程式和參數
                    p.StartInfo = startInfo;
                    // 啟動Process
                    p.Start();
                    // 等待執行完成，若沒結束則直接關閉
                    if (!p.WaitForExit(wait))
                        p.Kill();
                    // 關閉Process
                    p.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Grants the Administrators group access to the device's Enum key, then writes its
        /// FriendlyName value there. The grant takes the "MACHINE\..." object-name form, while
        /// OpenSubKey takes a path relative to LocalMachine. Both steps share one try, so an
        /// exception from the grant skips the write, a missing key throws at RK.SetValue, and
        /// either case is only logged.
        /// </summary>
        public static void ChangeFriendlyName(String instancePath, String newFriendlyName)
        {
            try
            {
                // 取得系統管理者權限
                //建議用HKLM方式，因每個介面的 Instance path 都一樣，不需透過搜尋 Descendants
                String s;
                s = "MACHINE\\SYSTEM\\CurrentControlSet\\Enum\\" + instancePath;
                Console.WriteLine(s);
                Security.GrantAdministratorsAccess(s, Security.SE_OBJECT_TYPE.SE_REGISTRY_KEY);
                Console.WriteLine("Administrators Access {0} success", newFriendlyName);

                // 修改 Friendly Name
                s = "SYSTEM\\CurrentControlSet\\Enum\\" + instancePath;
                Console.WriteLine(s);
                RegistryKey RK;
                RK = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(s, true);
                RK.SetValue("FriendlyName", newFriendlyName);
                RK.Close();
                Console.WriteLine("Set FriendlyName {0} success", newFriendlyName);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Set Network Friendly Name {0} fail", newFriendlyName);
                Console.WriteLine("An error occurred while querying for Registry data: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads [DetectPrpStatus] Status as an integer, so the entry must hold digits for
        /// Convert.ToInt32.
        /// </summary>
        private int detectPRPStatus()
        {
            int result;
            StringBuilder temp = new StringBuilder(255);
            // Read detect status
            Win32Calls.GetPrivateProfileString("DetectPrpStatus", "Status", "", temp, 255, folderPath + "PrpHsrConfiguration.ini");

            result = Convert.ToInt32(temp.ToString());

            return result;
        }

        private void formLanSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, including after Apply.
            Win32Calls.WritePrivateProfileString("RenamePrpStatus", "Status", "0", folderPath + "PrpHsrConfiguration.ini");
        }

        /// <summary>
        /// Reads through ModifyRegistry's default key HKLM\SOFTWARE\Selmeria\VellaNo with the value
        /// name upper-cased; it returns -1 when the key is absent or the value cannot be read as an
        /// int.
        /// </summary>
        private int GetExistModuleCard()
        {
            int result;
            ModifyRegistry myRegistry = new ModifyRegistry();
            result = myRegistry.Read("ExistModuleCard");

            return result;
        }

        /// <summary>
        /// The section "&lt;model&gt; OnBoardLanInfo" holds Count and 1-based keys, unlike the
        /// 0-based PrpLan keys; model XYZ with Count 2 reads Lan1 and Lan2. The ref arguments are
        /// the form's own fields, so this replaces them.
        /// </summary>
        public void GetOnboardLanInfo(string modelName, ref int onBoardLanCount, ref StringBuilder[] onBoardLanLocation)
        {
            Win32Calls.GetPrivateProfileString(modelName + " OnBoardLanInfo", "Count", "", tempOnBoardLanCount, 255, folderPath + "PrpHsrConfiguration.ini");
            onBoardLanCount = Convert.ToInt32(tempOnBoardLanCount.ToString());

            onBoardLanLocation = new StringBuilder[onBoardLanCount];
            for (int i = 0; i < onBoardLanCount; i++)
            {
                onBoardLanLocation[i] = new StringBuilder(256);
                Win32Calls.GetPrivateProfileString(modelName + " OnBoardLanInfo", "Lan" + (i + 1), "", onBoardLanLocation[i], 255, folderPath + "PrpHsrConfiguration.ini");
            }
        }

        /// <summary>
        /// 此函数根据网卡的绑定信息查找对应的网线
        /// </summary>

        public void GetNetName()
        {
            // For each network-class signed driver not at an on-board location, compares its
            // Location with every PrpLan<j> location, reread from the ini. On a match, it finds
            // the adapter whose PNPDeviceID equals the driver's DeviceID and takes its
            // NetConnectionID as prpNetName[j]. Cards that never match keep a null name, shown as
            // an empty cell.
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * FROM Win32_PnPSignedDriver");

                foreach (ManagementObject WmiObj in searcher.Get())
                {
                    // Contains is case-sensitive, so only a DeviceClass containing upper-case NET
                    // qualifies.
                    if (WmiObj["Location"] != null && WmiObj["DeviceClass"] != null && WmiObj["DeviceClass"].ToString().Contains("NET"))
                    {
                        bool onBoardLan = false;
                        for (int i = 0; i < onBoardLanCount; i++)
                        {
                            if (WmiObj["Location"].ToString().CompareTo(onBoardLanLocation[i].ToString()) == 0)
                            {
                                onBoardLan = true;
                            }
                        }

                        if (onBoardLan == false)
                        {
                            StringBuilder temp = new StringBuilder(255);
                            string tempLocation = WmiObj["Location"].ToString();
                            string tempName = "";
                            for (int j = 0; j < moduleCardCount; j++)
                            {
                                Win32Calls.GetPrivateProfileString("PrpLanLocation", "PrpLan" + j, "", temp, 255, folderPath + "PrpHsrConfiguration.ini");
                                tempName = temp.ToString();

                                if (string.Compare(tempLocation, tempName, false) == 0)
                                {
                                    // The adapter list is queried again for each matching driver.
                                    ManagementObjectSearcher adapterSearcher = new ManagementObjectSearcher("select * FROM Win32_NetworkAdapter");

                                    foreach (ManagementObject AdapterObj in adapterSearcher.Get())
                                    {
                                        if (AdapterObj["PNPDeviceID"] != null && AdapterObj["PNPDeviceID"].ToString().CompareTo(WmiObj["DeviceID"].ToString()) == 0)
                                        {
                                            // A null NetConnectionID throws here, and the outer
                                            // catch then ends the whole scan, leaving later cards
                                            // unnamed.
                                            prpNetName[j] = AdapterObj["NetConnectionID"].ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Console.WriteLine("An error occurred while querying for WMI data: " + err.Message);
            }
        }

        /// <summary>
        /// The Count under "&lt;model&gt; PrpLanInfo" sizes all per-card arrays, replacing any
        /// earlier ones, so this must run before GetPrpInfoFromConfig fills them.
        /// </summary>
        private void initPrp(string modelName)
        {
            StringBuilder prpCountTemp = new StringBuilder(255);
            Win32Calls.GetPrivateProfileString(modelName + " PrpLanInfo", "Count", "", prpCountTemp, 255, folderPath + "PrpHsrConfiguration.ini");

            prpLanCount = Convert.ToInt32(prpCountTemp.ToString());
            // storage of configuration ini
            prpNetName = new string[prpLanCount];
            prpLanLocation = new string[prpLanCount];
            prpNetFriendlyName = new string[prpLanCount];
            prpPNPDeviceID = new string[prpLanCount];
            prpNetNewName = new string[prpLanCount];
            updatePrpNum = new bool[prpLanCount];
            prpIndex = new int[prpLanCount];
        }
        /// <summary>
        /// Touches controls, so it is only called through Invoke from the worker.
        /// </summary>
        private void EnableControls(bool enable)
        {
            groupBox_LanInfo.Enabled = enable;
            button_apply.Enabled = enable;
        }
    }
}
