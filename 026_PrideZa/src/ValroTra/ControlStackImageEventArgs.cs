using CI.Common.Store.History;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The present state of the history.</summary>
	internal static class ControlStackImageEventArgs
	{
		public static State ToggleVector(IStateHistory<State> history)
		{
			return history.Present;
		}
	}
}
