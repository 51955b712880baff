namespace VellaNoSvc
{
	/// <summary>
	/// existModuleCard holds one bit a slot (bit i set: a card in slot i), as ScanModuleCard finds them.
	/// </summary>
	public class BoardController
	{
		public int existModuleCard;

		/// <summary>
		/// Calls BoardMethod for every card, in slot order.
		/// </summary>
		public void boardControllerFuction(IBoardFuction boardFuction)
		{
			for (int i = 0; i <= 9; i++)
			{
				if (((existModuleCard >> i) & 1) == 1)
				{
					boardFuction.BoardMethod(i);
				}
			}
		}
	}
}
