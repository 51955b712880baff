using System;
using System.Diagnostics;

namespace VellaNoSvc
{
	public static class ExecuteProgramLib
	{
		private static ProcessStartInfo Hidden(string fileName, string arguments)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments);
			startInfo.WindowStyle = ProcessWindowStyle.Hidden;
			startInfo.CreateNoWindow = true;
			startInfo.UseShellExecute = false;
			return startInfo;
		}

		/// <summary>
		/// Runs a program without a window and waits until it ends.
		/// </summary>
		public static void ExecuteProgram(string fileName, string arguments)
		{
			try
			{
				using (Process process = Process.Start(Hidden(fileName, arguments)))
				{
					process.WaitForExit();
				}
			}
			catch (Exception ex)
			{
				Worker.logger.LogEvent("[ExecuteProgram] {0}: {1}", fileName, ex.Message);
			}
		}

		/// <summary>
		/// Starts PRPSupervisionFrame.exe from the install folder and lets it run.
		/// </summary>
		public static void ExecutePRPSupervisionFrame()
		{
			try
			{
				Process.Start(Hidden(Worker.folderPath + "PRPSupervisionFrame.exe", ""));
			}
			catch (Exception ex)
			{
				Worker.logger.LogEvent("[ExecutePRPSupervisionFrame] " + ex.Message);
			}
		}
	}
}
