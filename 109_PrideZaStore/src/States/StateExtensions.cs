namespace PrideZa.Store.States
{
	/// <summary>
	/// The state's members under the names that 026's status bar reads them by.
	/// </summary>
	public static class StateExtensions
	{
		extension(State state)
		{
			/// <summary>Whether a BIM application is linked to the checkbot (<see cref="State.IsBimConnected"/>).</summary>
			public bool IsConnected => state.IsBimConnected;
		}
	}
}
