/*
 * A hidden console helper polls an INI flag and starts a settings executable when the flag reads
 * "1". Main hides its own window and then reads DetectPrpStatus/Status every two seconds, at most
 * 100 times. A "1" is reset to "0" before the launch, so the request is used once, and a "0" ends
 * polling without launching. CreateProcess blocks until the launched program exits, and it writes
 * "1" back if the launch throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;

namespace startPrpLanSetting
{
    class Program
    {

        public class Win32Calls
        {
            public const int ERROR_ALREADY_EXISTS = 183;
            [DllImport("user32.dll")]
            public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

            [DllImport("Kernel32")]
            public static extern IntPtr GetConsoleWindow();

            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
            public static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);

            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
            public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        }

        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        /// <summary>
        /// One buffer is reused for every read, and each call overwrites its contents; its 255
        /// capacity matches the size passed on each read.
        /// </summary>
        static StringBuilder detectPrpStatus = new StringBuilder(255);
        static string folderPath = "C:\\Program Files\\Selmeria\\VellaNoHsr\\";
        static void Main(string[] args)
        {
            Win32Calls.ShowWindow(Win32Calls.GetConsoleWindow(), SW_HIDE);

            // With 100 rounds of two seconds, the helper waits about 200 seconds before giving up.
            for (int k = 0; k < 100; k++)
            {
                System.Threading.Thread.Sleep(2000);

                // A missing key or file yields the empty default, which matches neither branch, so
                // polling continues.
                Win32Calls.GetPrivateProfileString("DetectPrpStatus", "Status", "", detectPrpStatus, 255, folderPath + "PrpHsrConfiguration.ini");

                if (detectPrpStatus.ToString().Equals("1"))
                {
                    // The flag is cleared before the launch, so a later poll or helper start does
                    // not open the program again.
                    Win32Calls.WritePrivateProfileString("DetectPrpStatus", "Status", "0", folderPath + "PrpHsrConfiguration.ini");

                    CreateProcess();
                    return;

                }else if (detectPrpStatus.ToString().Equals("0"))
                {           
                    // "0" means no launch was requested, so polling stops at once.
                    break;
                }
            }

            
        }

        static void CreateProcess()
        {
            try
            {
                Process proc = new Process()
                {
                    StartInfo = 
                    { 
                        FileName = folderPath + "VellaNoLanSetting.exe",
                        Arguments = "",
                        CreateNoWindow = false,
                        UseShellExecute = false                 
                    }
                };

                proc.Start();
                // Waiting keeps this helper running until the settings program closes.
                proc.WaitForExit();
            }
            catch
            {
                // The settings program did not start: the flag is set again, so a later start of
                // this helper opens it.
                Win32Calls.WritePrivateProfileString("DetectPrpStatus", "Status", "1", folderPath + "PrpHsrConfiguration.ini");
            }
        }
    }
}
