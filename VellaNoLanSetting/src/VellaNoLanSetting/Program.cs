/*
 * Starts the Windows Forms app with visual styles and GDI+ text rendering turned off by default,
 * and runs formLanSetting as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace VellaNoLanSetting
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new formLanSetting());
        }
    }
}
