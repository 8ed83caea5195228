using System.Collections.Immutable;
using SyneLin.OpenModel.Message;

namespace ValroTra
{
	/// <summary>A holder of the project service: The number of import messages.</summary>
	internal static class DockingPaneScopeImageEventArgs
	{
		public static int ToggleVector(ImmutableList<OpenMessage> messages)
		{
			return messages.Count;
		}
	}
}
