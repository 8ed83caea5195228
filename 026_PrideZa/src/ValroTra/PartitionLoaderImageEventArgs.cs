using CI.Common.Store.History;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: Marks the present state of the history as saved.</summary>
	internal static class PartitionLoaderImageEventArgs
	{
		public static void ToggleVector(IStateHistory<State> history)
		{
			history.MarkSaved();
		}
	}
}
