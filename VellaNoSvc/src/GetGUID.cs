using System;

namespace VellaNoSvc
{
	/// <summary>
	/// Records the GUID of each card's network adapter as [GUID] PrpCard&lt;n&gt;, where n counts the
	/// cards in slot order through Worker.moduleCardIndex.
	/// </summary>
	public class GetGUID : IBoardFuction
	{
		public void BoardMethod(int boardIndex)
		{
			int prpCardNum = Worker.moduleCardIndex++;
			try
			{
				foreach (WMI.Win32NetworkAdapter win32NetworkAdapter in WMI.GetWin32NetworkAdapter())
				{
					if (string.Compare(win32NetworkAdapter.PNPDeviceID, Worker.prpPNPDeviceID[prpCardNum], false) == 0)
					{
						Win32Calls.WritePrivateProfileString("GUID", "PrpCard" + prpCardNum, win32NetworkAdapter.GUID, Worker.folderPath + "PrpHsrConfiguration.ini");
						Worker.logger.LogEvent("[GetGUID] PrpCard{0} = {1}", prpCardNum, win32NetworkAdapter.GUID);
					}
				}
			}
			catch (Exception ex)
			{
				Worker.logger.LogEvent("[GetGUID] Exception: " + ex.Message);
			}
		}
	}
}
