using System.ServiceProcess;

namespace VellaNoSvc
{
	static class Program
	{
		static void Main()
		{
			ServiceBase.Run(new ServiceBase[] { new VellaNoSvc() });
		}
	}

	/// <summary>
	/// The service: OnStart starts the worker thread, OnStop ends its loop.
	/// </summary>
	public class VellaNoSvc : ServiceBase
	{
		public VellaNoSvc()
		{
			ServiceName = "VellaNoSvc";
		}

		protected override void OnStart(string[] args)
		{
			Worker.Start();
		}

		protected override void OnStop()
		{
			Worker.Stop();
		}
	}
}
