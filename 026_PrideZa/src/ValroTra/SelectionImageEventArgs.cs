using System.Collections.Immutable;
using SyneLin.OpenModel.Message;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The state's import messages.</summary>
	internal static class SelectionImageEventArgs
	{
		public static ImmutableList<OpenMessage> ToggleVector(State state)
		{
			return state.ImportMessages;
		}
	}
}
