/*
 * Runs one polling cycle per module card as an IBoardFuction callback. It applies the speed and
 * PRP/HSR mode settings from the registry when they change, and updates the fault LED on link
 * changes. It reads and adds up the card's traffic and error counters into Worker.prpValue for
 * that board. It then pushes that structure to the board's shared-memory mapping.
 * Worker.moduleCardIndex advances once per call, so it counts the cards handled so far, while
 * boardIndex is the card's slot.
 */
using vellano;
using System;
using System.Diagnostics;
using System.Threading;

namespace VellaNoSvc
{
	public class UpdateStatus : IBoardFuction
	{
		/// <summary>
		/// Built up across one cycle: UpdatePrpHsrMode sets it to mode minus 1, and
		/// UpdateLinkStatus adds 5 when a link is down, so that order must hold.
		/// </summary>
		private int ledMode;

		public void BoardMethod(int boardIndex)
		{
			UpdateSpeedMode(boardIndex, Worker.moduleCardIndex);
			UpdatePrpHsrMode(boardIndex, Worker.moduleCardIndex);
			Thread.Sleep(100);
			// Uses moduleCardIndex before the increment, so link state is tracked per visited card
			// and not per slot.
			UpdateLinkStatus(boardIndex, ref Worker.prpValue[boardIndex]);
			Worker.moduleCardIndex++;
			UpdateCounterWithIndex(boardIndex, ref Worker.prpValue[boardIndex]);
			UpdateRxErr(boardIndex, ref Worker.prpValue[boardIndex]);
			UpdateRxWrongLan(boardIndex, ref Worker.prpValue[boardIndex]);
			UpdateRxDuplicate(boardIndex, ref Worker.prpValue[boardIndex]);
			UpdateTxOctets(boardIndex, ref Worker.prpValue[boardIndex]);
			UpdateCurrentMode(boardIndex, ref Worker.prpValue[boardIndex]);
			UpdateFileMapping(Worker.hFileArr[boardIndex], Worker.prpValue[boardIndex]);
		}

		public int UpdatePrpHsrMode(int boardIndex, int moduleCardIndex)
		{
			int prpHsrMode = Worker.GetRegistrySetting(boardIndex);
			// PRP (1) gives 0 and HSR (2) gives 1; with a link down these become 5 and 6.
			ledMode = prpHsrMode - 1;
			if (Worker.currentPrpMode[boardIndex] != prpHsrMode)
			{
				// On a mode change, every PRPSupervisionFrame process is stopped, the mode is
				// applied, and the process is started again. A mode other than 1 or 2 runs no
				// setter but still restarts the process and is recorded.
				foreach (Process process in Process.GetProcessesByName("PRPSupervisionFrame"))
				{
					process.Kill();
				}
				SettingPRPHSR(boardIndex, moduleCardIndex, prpHsrMode);
				ExecuteProgramLib.ExecutePRPSupervisionFrame();
				Worker.currentPrpMode[boardIndex] = prpHsrMode;
			}
			return 0;
		}

		private static string SettingPRPHSR(int boardIndex, int moduleCardIndex, int prpHsrMode)
		{
			string program = string.Empty;
			if (prpHsrMode == 1)
			{
				program = Worker.folderPath + "SetPrpMode.exe";
				ExecuteProgramLib.ExecuteProgram(program, boardIndex.ToString());
				// The INI key uses the visit index, PrpCard0, PrpCard1 and so on, not the slot
				// number.
				Win32Calls.WritePrivateProfileString("Mode", "PrpCard" + moduleCardIndex, "prp", Worker.folderPath + "PrpHsrConfiguration.ini");
				Worker.logger.LogEvent("prpHsrMode = {0}", prpHsrMode);
			}
			if (prpHsrMode == 2)
			{
				program = Worker.folderPath + "SetHsrMode.exe";
				ExecuteProgramLib.ExecuteProgram(program, boardIndex.ToString());
				Win32Calls.WritePrivateProfileString("Mode", "PrpCard" + moduleCardIndex, "hsr", Worker.folderPath + "PrpHsrConfiguration.ini");
				Worker.logger.LogEvent("prpHsrMode = {0}", prpHsrMode);
			}
			return program;
		}

		public int UpdateSpeedMode(int boardIndex, int moduleCardIndex)
		{
			byte ctrlAddress = Worker.SMBUS_SLAVE_ADDRESS;
			ctrlAddress += (byte)boardIndex;
			int speedRegistrySetting = Worker.GetSpeedRegistrySetting(boardIndex);
			// The hardware is written only when the registry value differs from the cached one, so
			// an unchanged setting costs no bus traffic.
			if (Worker.currentSpeedMode[boardIndex] != speedRegistrySetting)
			{
				Worker.currentSpeedMode[boardIndex] = speedRegistrySetting;
				Worker.vellaNo.SetSpeedMode(ctrlAddress, Worker.currentSpeedMode[boardIndex]);
			}
			return 0;
		}

		public int UpdateLinkStatus(int boardIndex, ref VellaNoClass.PRP_VALUE prpValue)
		{
			bool linkUp = true;
			byte fbAddress = Worker.SMBUS_SLAVE_ADDRESS;
			fbAddress += (byte)boardIndex;
			prpValue.linkStatusA = Worker.vellaNo.GetLinkStatusA(fbAddress);
			prpValue.linkStatusB = Worker.vellaNo.GetLinkStatusB(fbAddress);
			// One link down is enough to mark the card down.
			if (prpValue.linkStatusA == 0 || prpValue.linkStatusB == 0)
			{
				ledMode += 5;
				linkUp = false;
			}
			// The LED is rewritten only when the card's up/down state flips, not every cycle.
			if (linkUp != Worker.linkup[Worker.moduleCardIndex])
			{
				Worker.linkup[Worker.moduleCardIndex] = linkUp;
				Worker.vellaNo.SetFaultLed(fbAddress, ledMode);
			}
			return 0;
		}

		public int UpdateCounterWithIndex(int boardIndex, ref VellaNoClass.PRP_VALUE prpValue)
		{
			byte fbAddress = Worker.SMBUS_SLAVE_ADDRESS;
			fbAddress += (byte)boardIndex;
			// This reading takes no SMBus address, unlike the others.
			prpValue.cardIndex = Worker.vellaNo.GetCardIndex();
			// The counters use +=, so prpValue holds running totals across cycles.
			prpValue.rxGoodOctetsI += Worker.vellaNo.GetRxGoodOctetsI(fbAddress);
			prpValue.rxGoodOctetsA += Worker.vellaNo.GetRxGoodOctetsA(fbAddress);
			prpValue.rxGoodOctetsB += Worker.vellaNo.GetRxGoodOctetsB(fbAddress);
			return 0;
		}

		public int UpdateRxErr(int boardIndex, ref VellaNoClass.PRP_VALUE prpValue)
		{
			byte fbAddress = Worker.SMBUS_SLAVE_ADDRESS;
			fbAddress += (byte)boardIndex;
			prpValue.rxErrI += Worker.vellaNo.GetRxErrI(fbAddress);
			prpValue.rxErrA += Worker.vellaNo.GetRxErrA(fbAddress);
			prpValue.rxErrB += Worker.vellaNo.GetRxErrB(fbAddress);
			return 0;
		}

		public int UpdateRxWrongLan(int boardIndex, ref VellaNoClass.PRP_VALUE prpValue)
		{
			byte fbAddress = Worker.SMBUS_SLAVE_ADDRESS;
			fbAddress += (byte)boardIndex;
			prpValue.rxWronglanI += Worker.vellaNo.GetRxWrongLanI(fbAddress);
			prpValue.rxWronglanA += Worker.vellaNo.GetRxWrongLanA(fbAddress);
			prpValue.rxWronglanB += Worker.vellaNo.GetRxWrongLanB(fbAddress);
			return 0;
		}

		public int UpdateRxDuplicate(int boardIndex, ref VellaNoClass.PRP_VALUE prpValue)
		{
			byte fbAddress = Worker.SMBUS_SLAVE_ADDRESS;
			fbAddress += (byte)boardIndex;
			prpValue.rxDuplicateI += Worker.vellaNo.GetRxDuplicateI(fbAddress);
			prpValue.rxDuplicateA += Worker.vellaNo.GetRxDuplicateA(fbAddress);
			prpValue.rxDuplicateB += Worker.vellaNo.GetRxDuplicateB(fbAddress);
			return 0;
		}

		public int UpdateTxOctets(int boardIndex, ref VellaNoClass.PRP_VALUE prpValue)
		{
			byte fbAddress = Worker.SMBUS_SLAVE_ADDRESS;
			fbAddress += (byte)boardIndex;
			prpValue.txOctetsI += Worker.vellaNo.GetTxOctetsI(fbAddress);
			prpValue.txOctetsA += Worker.vellaNo.GetTxOctetsA(fbAddress);
			prpValue.txOctetsB += Worker.vellaNo.GetTxOctetsB(fbAddress);
			return 0;
		}

		public int UpdateCurrentMode(int boardIndex, ref VellaNoClass.PRP_VALUE prpValue)
		{
			byte fbAddress = Worker.SMBUS_SLAVE_ADDRESS;
			fbAddress += (byte)boardIndex;
			prpValue.currMode = Worker.vellaNo.GetCurrMode(fbAddress);
			return 0;
		}

		public int UpdateFileMapping(IntPtr hFile, VellaNoClass.PRP_VALUE prpValue)
		{
			Worker.vellaNo.UpdateSharedMemory(hFile, prpValue);
			return 0;
		}
	}
}
