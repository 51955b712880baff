namespace VellaNoSvc
{
	/// <summary>
	/// Counts each card found into Worker.moduleCardCount.
	/// </summary>
	public class FoundModuleCard : IBoardFuction
	{
		public void BoardMethod(int boardIndex)
		{
			Worker.moduleCardCount++;
			Worker.logger.LogEvent("Found module card in slot {0}", boardIndex);
		}
	}
}
