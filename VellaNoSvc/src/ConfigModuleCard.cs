/*
 * Discovers the PRP/HSR LAN ports of this machine and their module cards, and keeps the
 * PrpHsrConfiguration.ini file in the Worker folder in step with them. GetOnBoardLan must run
 * first. It picks the model's INI section, reads the LAN count, sizes the per-LAN arrays here and
 * on Worker, and loads the configured and last recorded LAN locations. ConfigureModuleCard then
 * probes the card slots, updates the stored card mask and count, and matches WMI network drivers
 * to the configured locations. It records what it found and raises the rename/detect flags when
 * anything changed. It then blocks until RenamePrpStatus in the INI reads "0".
 */
using IniParser;
using IniParser.Model;
using Microsoft.Win32;
using VellaNoLanSetting;
using vellano;
using System;
using System.Collections.Generic;
using System.Text;

namespace VellaNoSvc
{
	public class ConfigModuleCard
	{
		/// <summary>
		/// PCBA version read in GetOnBoardLan; 0 means the version plays no part in choosing the
		/// INI section.
		/// </summary>
		private int _PCBAVersion = 0;

		public string[] prpNetName;

		public string[] prpLanLocation;

		public string[] prpNetFriendlyName;

		private string registryKeyPath = "SOFTWARE\\SELMERIA\\VellaNo";

		private string modelName = string.Empty;

		private int PrpLanCount;

		private StringBuilder tempPrpLanCount = new StringBuilder(255);

		/// <summary>
		/// Per-LAN locations from the model section's keys Lan1..LanN, which are one-based, indexed
		/// 0..PrpLanCount-1.
		/// </summary>
		private StringBuilder[] PrpLanLocation;

		/// <summary>
		/// Locations recorded by the previous run under [PrpLanLocation] PrpLan0..PrpLanN-1, which
		/// are zero-based; compared against the current match to detect changes.
		/// </summary>
		private StringBuilder[] oldPrpLanLocation;

		private StringBuilder renamePrpStatus = new StringBuilder(255);

		/// <summary>
		/// Shared buffer: filled by GetFirstTimeSetupValue, possibly flipped from "0" to "1" by
		/// DetectPrpCardInfo, then read by ChangeDetectandRenameStatus.
		/// </summary>
		private StringBuilder firstTimeSetup = new StringBuilder(255);

		private IBoardFuction foundModuleCard = new FoundModuleCard();

		private IBoardFuction getGUID = new GetGUID();

		public ConfigModuleCard()
		{
		}

		public void GetOnBoardLan()
		{
			// The order matters: modelName and _PCBAVersion must be set before GetSectionName
			// runs. PrpLanCount must be known before InitPrpLan and the two location loops size
			// their arrays.
			GetModelName modelName = new GetModelName();
			this.modelName = modelName.GetModelNameFromRegistryOrWMI();
			_PCBAVersion = modelName.GetPCBAVersion();
			Worker.logger.LogEvent("_PCBAVersion " + _PCBAVersion.ToString());
			PrpLanCount = GetPrpLanCount();
			InitPrpLan();
			PrpLanLocation = GetPrpLanLocation();
			oldPrpLanLocation = GetoldPrpLanLocation();
		}

		private void InitPrpLan()
		{
			prpNetName = new string[PrpLanCount];
			prpLanLocation = new string[PrpLanCount];
			prpNetFriendlyName = new string[PrpLanCount];
			Worker.prpPNPDeviceID = new string[PrpLanCount];
			Worker.linkup = new bool[PrpLanCount];
			Worker.linkSgmiiLinkA = new int[PrpLanCount];
			Worker.linkSgmiiLinkB = new int[PrpLanCount];
		}

		public int GetPrpLanCount()
		{
			Win32Calls.GetPrivateProfileString(GetSectionName(), "Count", "", tempPrpLanCount, 255, Worker.folderPath + "PrpHsrConfiguration.ini");
			Worker.logger.LogEvent("PrpLanCount " + PrpLanCount);
			// int.Parse throws FormatException when the section has no Count key, because the
			// default is the empty string.
			return PrpLanCount = int.Parse(tempPrpLanCount.ToString());
		}

		private string GetSectionName()
		{
			string sectionName = string.Empty;
			FileIniDataParser fileIniDataParser = new FileIniDataParser();
			// Skips leading whitespace only; for "  ABC" this gives 3, so trimmedModelName is
			// "ABC".
			int modelNameStart = Array.FindIndex(modelName.ToCharArray(), x => !char.IsWhiteSpace(x));
			string trimmedModelName = modelName.Substring(modelNameStart);
			Worker.logger.LogEvent(trimmedModelName);
			IniData iniData = fileIniDataParser.ReadFile(Worker.folderPath + "PrpHsrConfiguration.ini");
			foreach (SectionData section in iniData.Sections)
			{
				if (section.SectionName.Contains("PrpLanInfo"))
				{
					// Without a version match, the last PrpLanInfo section containing the model
					// name wins, because later sections overwrite sectionName.
					if (section.SectionName.Contains(trimmedModelName))
					{
						sectionName = section.SectionName;
					}
					// A section that also contains the PCBA version wins at once. With model "ABC"
					// and version 2, given "PrpLanInfo_ABC" and "PrpLanInfo_ABC_2", the second is
					// returned. If nothing matches, the result is empty.
					if (_PCBAVersion != 0 && section.SectionName.Contains(trimmedModelName) && section.SectionName.Contains(_PCBAVersion.ToString()))
					{
						sectionName = section.SectionName;
						break;
					}
				}
			}
			Worker.logger.LogEvent("sectionName = " + sectionName);
			return sectionName;
		}

		public StringBuilder[] GetPrpLanLocation()
		{
			string sectionName = GetSectionName();
			PrpLanLocation = new StringBuilder[PrpLanCount];
			for (int i = 0; i < PrpLanCount; i++)
			{
				PrpLanLocation[i] = new StringBuilder(256);
				// A missing LanN key leaves the entry empty, and an empty entry never equals a WMI
				// Location in DetectPrpCardInfo.
				Win32Calls.GetPrivateProfileString(sectionName, "Lan" + (i + 1), "", PrpLanLocation[i], 255, Worker.folderPath + "PrpHsrConfiguration.ini");
				Worker.logger.LogEvent("PrpLanLocation  Lan{0} = {1}", i + 1, PrpLanLocation[i]);
			}
			return PrpLanLocation;
		}

		public StringBuilder[] GetoldPrpLanLocation()
		{
			StringBuilder[] oldLocations = new StringBuilder[PrpLanCount];
			for (int i = 0; i < PrpLanCount; i++)
			{
				oldLocations[i] = new StringBuilder(256);
				Win32Calls.GetPrivateProfileString("PrpLanLocation", "PrpLan" + i, "", oldLocations[i], 255, Worker.folderPath + "PrpHsrConfiguration.ini");
			}
			return oldLocations;
		}

		public void ConfigureModuleCard()
		{
			// existModuleCard must be set on the board controller before the foundModuleCard
			// callback runs over the boards.
			Worker.boardcontroller.existModuleCard = ScanModuleCard();
			Worker.boardcontroller.boardControllerFuction(foundModuleCard);
			AddNewPRPCard();
			DetectFirstTime();
		}

		public int ScanModuleCard()
		{
			int originBoardIndex = GetOriginBoardIndex();
			int existModuleCard = GetSwitchSelect();
			Worker.logger.LogEvent("existModuleCard = 0x{0:X}", existModuleCard);
			SetExistModuleCard(existModuleCard);
			Win32Calls.WritePrivateProfileString("PRPCardCount", "BoardIndex", existModuleCard.ToString(), Worker.folderPath + "PrpHsrConfiguration.ini");
			// A different slot mask means cards were added, removed or moved. Setup is forced to
			// run again, and the per-LAN records are overwritten with the literal "null".
			if (originBoardIndex != existModuleCard)
			{
				Worker.logger.LogEvent("BoardIndex is changed");
				Win32Calls.WritePrivateProfileString("FirstTimeSetup", "FirstTimeSetup", "1", Worker.folderPath + "PrpHsrConfiguration.ini");
				// PrpLanCount must already be loaded by GetOnBoardLan, or this loop writes
				// nothing.
				ReSetPrpCardInfo(PrpLanCount);
			}
			return existModuleCard;
		}

		public void ReSetPrpCardInfo(int PrpCardCount)
		{
			for (int i = 0; i < PrpCardCount; i++)
			{
				Win32Calls.WritePrivateProfileString("Location", "Location" + i, "null", Worker.folderPath + "PrpHsrConfiguration.ini");
				Win32Calls.WritePrivateProfileString("GUID", "PrpCard" + i, "null", Worker.folderPath + "PrpHsrConfiguration.ini");
				Win32Calls.WritePrivateProfileString("PrpLanLocation", "PrpLan" + i, "null", Worker.folderPath + "PrpHsrConfiguration.ini");
				Win32Calls.WritePrivateProfileString("PrpNetFriendlyName", "PrpLan" + i, "null", Worker.folderPath + "PrpHsrConfiguration.ini");
				Win32Calls.WritePrivateProfileString("PrpNetName", "PrpLan" + i, "null", Worker.folderPath + "PrpHsrConfiguration.ini");
				Win32Calls.WritePrivateProfileString("PrpPNPDeviceID", "PrpLan" + i, "null", Worker.folderPath + "PrpHsrConfiguration.ini");
			}
		}

		private static int GetOriginBoardIndex()
		{
			StringBuilder boardIndex = new StringBuilder(255);
			Win32Calls.GetPrivateProfileString("PRPCardCount", "BoardIndex", "", boardIndex, 255, Worker.folderPath + "PrpHsrConfiguration.ini");
			return Convert.ToInt32(boardIndex.ToString());
		}

		private int GetSwitchSelect()
		{
			int existModuleCard = 0;
			VellaNoClass vellaNoClass = new VellaNoClass();
			// Probes ten consecutive SMBus addresses from SMBUS_SLAVE_ADDRESS; bit i is set when
			// slot i answers 1. Cards at slots 0 and 3 give 0x9.
			for (int i = 0; i <= 9; i++)
			{
				byte slaveAddress = (byte)(Worker.SMBUS_SLAVE_ADDRESS + i);
				if (vellaNoClass.GetMdioBusStatus(slaveAddress) == 1)
				{
					existModuleCard |= 1 << i;
				}
			}
			return existModuleCard;
		}

		private void SetExistModuleCard(int existModuleCard)
		{
			using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(registryKeyPath, writable: true))
			{
				registryKey.SetValue("ExistModuleCard", existModuleCard);
			}
		}

		public void AddNewPRPCard()
		{
			GetPRPCardCount();
			UpdatePRPCardCount();
		}

		public void GetPRPCardCount()
		{
			StringBuilder prpCardCount = new StringBuilder(255);
			Win32Calls.GetPrivateProfileString("PRPCardCount", "Count", "", prpCardCount, 255, Worker.folderPath + "PrpHsrConfiguration.ini");
			// The stored count is compared as text against moduleCardCount. A count of 0 never
			// forces setup, even when it differs.
			if (prpCardCount.ToString().CompareTo(Worker.moduleCardCount.ToString()) != 0 && Worker.moduleCardCount > 0)
			{
				Worker.logger.LogEvent("moduleCardCount = {0}", Worker.moduleCardCount);
				Win32Calls.WritePrivateProfileString("FirstTimeSetup", "FirstTimeSetup", "1", Worker.folderPath + "PrpHsrConfiguration.ini");
			}
		}

		public void UpdatePRPCardCount()
		{
			// The count is written even when it is 0; that case is only logged.
			Win32Calls.WritePrivateProfileString("PRPCardCount", "Count", Worker.moduleCardCount.ToString(), Worker.folderPath + "PrpHsrConfiguration.ini");
			if (Worker.moduleCardCount == 0)
			{
				Worker.logger.LogEvent("moduleCardCount == 0, return");
			}
		}

		public void DetectFirstTime()
		{
			// The order matters: the stored flag must be read before DetectPrpCardInfo may raise
			// it. The records and status flags must be written before the GUID callback and the
			// wait for the rename.
			GetFirstTimeSetupValue();
			DetectPrpCardInfo();
			ChangeDetectandRenameStatus();
			Worker.boardcontroller.boardControllerFuction(getGUID);
			WaitForRename();
		}

		private void GetFirstTimeSetupValue()
		{
			Worker.logger.LogEvent("First time to setup the service");
			Win32Calls.GetPrivateProfileString("FirstTimeSetup", "FirstTimeSetup", "", firstTimeSetup, 255, Worker.folderPath + "PrpHsrConfiguration.ini");
		}

		public void DetectPrpCardInfo()
		{
			Worker.logger.LogEvent("[DetectPrpCardInfo]");
			// Waits two seconds before querying WMI.
			System.Threading.Thread.Sleep(2000);
			try
			{
				List<WMI.Win32PnPSignedDriver> netDrivers = new List<WMI.Win32PnPSignedDriver>();
				foreach (WMI.Win32PnPSignedDriver item in WMI.GetWin32PnPSignedDriver())
				{
					if (!string.IsNullOrEmpty(item.Location) && !string.IsNullOrEmpty(item.DeviceClass) && item.DeviceClass.Contains("NET") && !netDrivers.Contains(item))
					{
						netDrivers.Add(item);
					}
				}
				int[] matchIndex = new int[PrpLanCount];
				int matchCount = 0;
				// Collects the indexes of the NET devices whose Location matches a configured
				// LanN, in configured-LAN order. matchCount counts the matches. If more than
				// PrpLanCount devices match, the write past the end of the array throws and is
				// caught below.
				for (int i = 0; i < PrpLanCount; i++)
				{
					for (int j = 0; j < netDrivers.Count; j++)
					{
						if (PrpLanLocation[i].ToString().CompareTo(netDrivers[j].Location) == 0)
						{
							matchIndex[matchCount++] = j;
						}
					}
				}
				List<WMI.Win32PnPSignedDriver> prpQueryObjList = new List<WMI.Win32PnPSignedDriver>();
				for (int i = 0; i < matchCount; i++)
				{
					if (!prpQueryObjList.Contains(netDrivers[matchIndex[i]]))
					{
						Worker.logger.LogEvent("[DetectPrpCardInfo] Add PRPQueryObjList " + i + " " + netDrivers[matchIndex[i]].Location);
						prpQueryObjList.Add(netDrivers[matchIndex[i]]);
						// Entry i of the per-LAN arrays is filled from the i-th matched device.
						GetPrPCardInformation(i, prpQueryObjList[i]);
						if (oldPrpLanLocation[i].ToString().CompareTo(netDrivers[matchIndex[i]].Location) != 0)
						{
							// Changes the flag only when it holds "0"; an empty value, from a
							// missing key, stays empty and does not count as "1".
							firstTimeSetup.Replace("0", "1");
						}
					}
				}
			}
			catch (Exception ex)
			{
				Worker.logger.LogEvent("[DetectPrpCardInfo] Exception: " + ex.Message);
			}
		}

		private void GetPrPCardInformation(int prpCardNum, WMI.Win32PnPSignedDriver prpObj)
		{
			UpdateModuleCardLocation(prpCardNum, prpObj);
			GetPrPcardNameAndDeviceID(prpCardNum, prpObj);
		}

		private void GetPrPcardNameAndDeviceID(int prpCardNum, WMI.Win32PnPSignedDriver prpObj)
		{
			try
			{
				foreach (WMI.Win32NetworkAdapter win32NetworkAdapter in WMI.GetWin32NetworkAdapter())
				{
					// When several adapters share the PNP device ID, the last one wins.
					if (!string.IsNullOrEmpty(win32NetworkAdapter.PNPDeviceID) && !string.IsNullOrEmpty(prpObj.DeviceID) && win32NetworkAdapter.PNPDeviceID.CompareTo(prpObj.DeviceID) == 0)
					{
						prpNetName[prpCardNum] = win32NetworkAdapter.NetConnectionID;
						Worker.prpPNPDeviceID[prpCardNum] = win32NetworkAdapter.PNPDeviceID;
						Worker.logger.LogEvent("[GetPrPcardNameAndDeviceID] NetConnectionID = {0}, prpPNPDeviceID = {1}", prpNetName[prpCardNum], Worker.prpPNPDeviceID[prpCardNum]);
					}
				}
			}
			catch (Exception ex)
			{
				Worker.logger.LogEvent("[GetPrPcardNameAndDeviceID] Exception: " + ex.Message);
			}
		}

		private void UpdateModuleCardLocation(int prpCardNum, WMI.Win32PnPSignedDriver prpObj)
		{
			string location = prpObj.Location;
			prpLanLocation[prpCardNum] = location;
			prpNetFriendlyName[prpCardNum] = prpObj.FriendlyName;
			// Splits on spaces and commas and stores the third token. "PCI bus 3, device 0,
			// function 0" gives "3". Fewer than three tokens throws.
			string[] locationParts = location.Trim().Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
			Win32Calls.WritePrivateProfileString("Location", "Location" + prpCardNum, locationParts[2], Worker.folderPath + "PrpHsrConfiguration.ini");
		}

		private void ChangeDetectandRenameStatus()
		{
			RecordPrpCardInfo(Worker.moduleCardCount);
			// Only an exact "1" requests detection and renaming. Any other value, empty included,
			// writes "0" to both, so WaitForRename returns after its first poll.
			if (firstTimeSetup.ToString().CompareTo("1") == 0)
			{
				Worker.logger.LogEvent("firstTimeSetup== 0");
				Win32Calls.WritePrivateProfileString("RenamePrpStatus", "Status", "1", Worker.folderPath + "PrpHsrConfiguration.ini");
				Win32Calls.WritePrivateProfileString("DetectPrpStatus", "Status", "1", Worker.folderPath + "PrpHsrConfiguration.ini");
				return;
			}
			Worker.logger.LogEvent("don't need to run VellaNoLanSetting UI to rename the Ethernet");
			Win32Calls.WritePrivateProfileString("DetectPrpStatus", "Status", "0", Worker.folderPath + "PrpHsrConfiguration.ini");
			Win32Calls.WritePrivateProfileString("RenamePrpStatus", "Status", "0", Worker.folderPath + "PrpHsrConfiguration.ini");
		}

		public void RecordPrpCardInfo(int PrpCardCount)
		{
			for (int i = 0; i < PrpCardCount; i++)
			{
				// Entries left null, for a LAN with no matched device, are passed as a null value,
				// which makes WritePrivateProfileString delete that key.
				Win32Calls.WritePrivateProfileString("PrpLanLocation", "PrpLan" + i, prpLanLocation[i], Worker.folderPath + "PrpHsrConfiguration.ini");
				Win32Calls.WritePrivateProfileString("PrpNetFriendlyName", "PrpLan" + i, prpNetFriendlyName[i], Worker.folderPath + "PrpHsrConfiguration.ini");
				Win32Calls.WritePrivateProfileString("PrpNetName", "PrpLan" + i, prpNetName[i], Worker.folderPath + "PrpHsrConfiguration.ini");
				Win32Calls.WritePrivateProfileString("PrpPNPDeviceID", "PrpLan" + i, Worker.prpPNPDeviceID[i], Worker.folderPath + "PrpHsrConfiguration.ini");
			}
			// Written after all per-LAN records.
			Win32Calls.WritePrivateProfileString("ServiceStatus", "Status", "1", Worker.folderPath + "PrpHsrConfiguration.ini");
		}

		private void WaitForRename()
		{
			Worker.logger.LogEvent("Wait For Rename");
			// Polls once a second with no timeout. The loop ends only when RenamePrpStatus becomes
			// exactly "0" in the INI, and afterwards FirstTimeSetup is cleared so the next start
			// skips setup.
			do
			{
				System.Threading.Thread.Sleep(1000);
				Win32Calls.GetPrivateProfileString("RenamePrpStatus", "Status", "", renamePrpStatus, 255, Worker.folderPath + "PrpHsrConfiguration.ini");
			} while (renamePrpStatus.ToString().CompareTo("0") != 0);
			Worker.logger.LogEvent("renamePrpName== 0");
			Win32Calls.WritePrivateProfileString("FirstTimeSetup", "FirstTimeSetup", "0", Worker.folderPath + "PrpHsrConfiguration.ini");
		}
	}
}
