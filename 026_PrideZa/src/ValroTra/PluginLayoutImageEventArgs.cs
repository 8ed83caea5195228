using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The id of a changed item.</summary>
	internal static class PluginLayoutImageEventArgs
	{
		public static int ToggleVector(ChangedItemRecord record)
		{
			return record.Id;
		}
	}
}
