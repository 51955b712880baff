namespace VellaNoSvc
{
	/// <summary>
	/// Work done for one module card; the board controller calls it with the card's slot.
	/// </summary>
	public interface IBoardFuction
	{
		void BoardMethod(int boardIndex);
	}
}
