using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The state's substructures.</summary>
	internal static class DockingPaneResolverImageEventArgs
	{
		public static SubStructureStates ToggleVector(State state)
		{
			return state.Substructures;
		}
	}
}
