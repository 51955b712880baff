/*
 * Appends timestamped lines to a text log file and creates the file's folder when it is missing.
 * The format overload builds the message and passes it to the single-message overload, which picks
 * the path, makes sure the folder exists and appends one line. If no path came from the
 * constructor, the LogPath property or SetLogPath, the first write fixes a dated path under the
 * current directory, and the instance keeps using that path on later writes.
 */
using System;
using System.IO;
using System.Text;

namespace startPrpLanSetting
{
    public class Logger
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }


        private string logPath;

        public string LogPath { get { return logPath; } set { logPath = value; } }

        private int logSize;

        public Logger()
        {
        }

        public Logger(string logPath)
        {
            LogPath = logPath;
        }

        /// <summary>
        /// 寫入紀錄檔
        /// </summary>
        /// <param name="format">寫入格式</param>
        /// <param name="arg">字串參數</param>
        public void LogEvent(string format, params object[] arg)
        {
            LogEvent(string.Format(format, arg));
        }

        /// <summary>
        /// 寫入紀錄檔
        /// </summary>
        /// <param name="message"></param>
        public void LogEvent(string message)
        {
            if (string.IsNullOrEmpty(LogPath))
            {
                // Produces a year folder, a month folder and a day-named file, such as
                // current-dir\YYYY\MM\YYYY-MM-DD.txt.
                LogPath = string.Format(@"{0}\{1:yyyy}\{1:MM}\{1:yyyy-MM-dd}.txt", 
                                        Directory.GetCurrentDirectory(), DateTime.Now);
            }

            //檢查路徑是否存在
            FileInfo fi = new FileInfo(LogPath);
            // File.AppendAllText does not create folders, so a missing year or month folder would
            // throw here without this step.
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }

            //寫入檔案
            string s = string.Format("{0:yyyy/MM/dd HH:mm:ss} {1}", DateTime.Now, message) + Environment.NewLine;

            // Appends one UTF-16 line and creates the file if it does not exist yet.
            File.AppendAllText(LogPath, s, Encoding.Unicode);
        }

        public void SetLogPath(string logPath)
        {
            Console.Write("Logger : SetLogPath");
            this.logPath = logPath;
        }

        public void SetLogSize(int logSize)
        {
            Console.Write("Logger : SetLogSize");
            this.logSize = logSize;
        }
    }
}
