using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>
	/// Gives the state that the application's store begins with.
	/// </summary>
	internal static class ApplicationStateProvider
	{
		/// <summary>The default startup state (<see cref="StateHelper.CreateInitialState"/>): no project, nothing selected, the drawing setups at their defaults.</summary>
		public static State InitializeState()
		{
			return StateHelper.CreateInitialState();
		}
	}
}
