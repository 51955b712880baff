using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Utility.ModifyRegistry;
using vellano;
using VellaNoLanSetting;

namespace VellaNoSvc
{
	/// <summary>
	/// The service's work on its own thread: configures the module cards once, publishes each
	/// card in the shared memory "VellaNoPrpValue&lt;slot&gt;", then refreshes every card once a
	/// second until the service stops.
	/// </summary>
	public class Worker
	{
		public const byte SMBUS_SLAVE_ADDRESS = 0x20;

		public static string folderPath;

		public static Logger logger;

		public static VellaNoClass vellaNo;

		public static BoardController boardcontroller;

		public static int moduleCardCount;

		public static int moduleCardIndex;

		public static string[] prpPNPDeviceID;

		public static bool[] linkup;

		public static int[] linkSgmiiLinkA;

		public static int[] linkSgmiiLinkB;

		/// <summary>
		/// Indexed by slot, like every board's value below.
		/// </summary>
		public static VellaNoClass.PRP_VALUE[] prpValue;

		public static IntPtr[] hFileArr;

		public static Win32.SECURITY_ATTRIBUTES[] securityAttributes;

		public static int[] currentPrpMode;

		public static int[] currentSpeedMode;

		private static volatile bool running;

		private static Thread thread;

		public static void Start()
		{
			running = true;
			thread = new Thread(Run);
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Ends the loop and waits for the current pass; a worker still waiting for the rename
		/// ends with the service.
		/// </summary>
		public static void Stop()
		{
			running = false;
			thread.Join(5000);
		}

		private static void Run()
		{
			try
			{
				Initialize();
				ConfigureModuleCards();
				while (running)
				{
					UpdateAllCards();
					Thread.Sleep(1000);
				}
				CloseSharedMemory();
			}
			catch (Exception ex)
			{
				logger.LogEvent("[Worker] Exception: " + ex.Message);
			}
		}

		/// <summary>
		/// The current modes start unknown (-2, as no setting reads), so the first pass applies
		/// the registry's settings.
		/// </summary>
		public static void Initialize()
		{
			folderPath = Path.GetDirectoryName(typeof(Worker).Assembly.Location) + Path.DirectorySeparatorChar;
			logger = new Logger();
			vellaNo = new VellaNoClass();
			boardcontroller = new BoardController();
			moduleCardCount = 0;
			moduleCardIndex = 0;
			prpValue = new VellaNoClass.PRP_VALUE[10];
			hFileArr = new IntPtr[10];
			securityAttributes = new Win32.SECURITY_ATTRIBUTES[10];
			currentPrpMode = new int[10];
			currentSpeedMode = new int[10];
			for (int i = 0; i < 10; i++)
			{
				currentPrpMode[i] = -2;
				currentSpeedMode[i] = -2;
			}
		}

		/// <summary>
		/// Finds and records the cards (waiting for the rename on a first setup), then maps one
		/// shared memory a card.
		/// </summary>
		public static void ConfigureModuleCards()
		{
			ConfigModuleCard configModuleCard = new ConfigModuleCard();
			configModuleCard.GetOnBoardLan();
			configModuleCard.ConfigureModuleCard();
			boardcontroller.boardControllerFuction(new SharedMemoryMapping());
		}

		private class SharedMemoryMapping : IBoardFuction
		{
			public void BoardMethod(int boardIndex)
			{
				vellaNo.CreateSharedMemory(ref hFileArr[boardIndex], "VellaNoPrpValue" + boardIndex, Marshal.SizeOf(typeof(VellaNoClass.PRP_VALUE)), ref securityAttributes[boardIndex]);
			}
		}

		/// <summary>
		/// One pass over the cards; moduleCardIndex counts them from 0 again.
		/// </summary>
		public static void UpdateAllCards()
		{
			try
			{
				moduleCardIndex = 0;
				boardcontroller.boardControllerFuction(new UpdateStatus());
			}
			catch (Exception ex)
			{
				logger.LogEvent("[UpdateStatus] Exception: " + ex.Message);
			}
		}

		public static void CloseSharedMemory()
		{
			for (int i = 0; i <= 9; i++)
			{
				if (hFileArr[i] != IntPtr.Zero)
				{
					vellaNo.CloseSharedMemory(hFileArr[i], securityAttributes[i]);
					Win32Calls.CloseHandle(hFileArr[i]);
					hFileArr[i] = IntPtr.Zero;
				}
			}
		}

		/// <summary>
		/// The board's mode, value PRPHSRMODE&lt;board&gt; under SOFTWARE\Selmeria\VellaNo: 1 PRP,
		/// 2 HSR; -1 when absent.
		/// </summary>
		public static int GetRegistrySetting(int board)
		{
			ModifyRegistry modifyRegistry = new ModifyRegistry();
			return modifyRegistry.Read("PrpHsrMode" + board);
		}

		/// <summary>
		/// The board's speed, value SPEEDMODE&lt;board&gt;: 0 1000Base, 1 100Base; -1 when absent.
		/// </summary>
		public static int GetSpeedRegistrySetting(int board)
		{
			ModifyRegistry modifyRegistry = new ModifyRegistry();
			return modifyRegistry.Read("SpeedMode" + board);
		}
	}
}
