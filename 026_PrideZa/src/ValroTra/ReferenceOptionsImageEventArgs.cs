using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: How a changed item changed.</summary>
	internal static class ReferenceOptionsImageEventArgs
	{
		public static ChangeType ToggleVector(ChangedItemRecord record)
		{
			return record.Change;
		}
	}
}
