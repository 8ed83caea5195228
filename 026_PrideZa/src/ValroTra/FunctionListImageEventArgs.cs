using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The connections' part of the state.</summary>
	internal static class FunctionListImageEventArgs
	{
		public static ReducerState ToggleVector(State state)
		{
			return state.Connection;
		}
	}
}
