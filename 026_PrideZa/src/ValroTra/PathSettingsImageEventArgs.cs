using CI.Common.Store.History;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The saved state of the history.</summary>
	internal static class PathSettingsImageEventArgs
	{
		public static State ToggleVector(IStateHistory<State> history)
		{
			return history.Saved;
		}
	}
}
