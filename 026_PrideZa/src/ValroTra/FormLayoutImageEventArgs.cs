using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: Whether an item was calculated.</summary>
	internal static class FormLayoutImageEventArgs
	{
		public static bool ToggleVector(RState state)
		{
			return state.IsCalculated;
		}
	}
}
