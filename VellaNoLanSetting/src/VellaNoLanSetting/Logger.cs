using System;
using System.IO;
using System.Text;

namespace VellaNoLanSetting
{
    /// <summary>
    /// Appends timestamped lines to one file. The path is fixed on the first call when LogPath is
    /// empty.
    /// </summary>
    public class Logger
    {
        private string logPath;
        private int logSize;

        /// <summary>
        /// File Path of Logger
        /// </summary>
        public String FilePath { get; set; }

        /// <summary>
        /// File Name of Logger
        /// </summary>
        public String FileName { get; set; }

        /// <summary>
        /// Save a log to specific path
        /// </summary>
        public String LogPath { get { return logPath; } set { logPath = value; } }

        public Logger()
        {

        }
         

        /// <summary>
        /// Save a log to specific path
        /// Ex. new Logger(@"c:\Log.txt");
        /// </summary>
        public Logger(String logPath)
        {
            LogPath = logPath;
        }

        /// <summary>
        /// write a event log with message and format params
        /// Ex. LogEvent("Hello {0}!", "World");
        /// </summary>
        public void LogEvent(string format, params object[] arg)
        {
            LogEvent(string.Format(format, arg));
        }

        /// <summary>
        /// write a event log without format params
        /// Ex. LogEvent("Hello World!");
        /// </summary>
        public void LogEvent(string message)
        {
            if (string.IsNullOrEmpty(LogPath))
            {
                // Default path: current directory\yyyy\MM\yyyy-MM-dd.txt. It is stored in LogPath,
                // so a process running past midnight keeps writing to the first day's file.
                LogPath = String.Format(@"{0}\{1:yyyy}\{1:MM}\{1:yyyy-MM-dd}.txt", Directory.GetCurrentDirectory(), DateTime.Now);
            }

            FileInfo logFileInfo = new FileInfo(LogPath);
            if (!logFileInfo.Directory.Exists)
            {
                logFileInfo.Directory.Create();
            }

            String logMessage = String.Format(@"{0:yyyy/MM/dd HH:mm:ss} {1}", DateTime.Now, message) + Environment.NewLine;

            // Encoding.Unicode writes UTF-16 LE, with a byte-order mark when the file is created.
            File.AppendAllText(LogPath, logMessage, Encoding.Unicode);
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
