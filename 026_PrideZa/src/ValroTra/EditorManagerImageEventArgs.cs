using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: Whether a connection was calculated (has results).</summary>
	internal static class EditorManagerImageEventArgs
	{
		public static bool ToggleVector(RState state)
		{
			return state.IsCalculated;
		}
	}
}
