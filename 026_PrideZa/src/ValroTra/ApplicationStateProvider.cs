using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>
	/// Gives the state that the application's store begins with.
	/// </summary>
	internal static class ApplicationStateProvider
	{
		/// <summary>An empty state: no project, nothing selected, no history.</summary>
		public static State InitializeState()
		{
			return new State();
		}
	}
}
