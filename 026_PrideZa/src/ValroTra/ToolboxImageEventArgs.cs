using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: Whether an item was edited.</summary>
	internal static class ToolboxImageEventArgs
	{
		public static bool ToggleVector(RState state)
		{
			return state.IsEdited;
		}
	}
}
