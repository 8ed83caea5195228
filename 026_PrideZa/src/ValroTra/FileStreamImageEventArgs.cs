using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: A new item that no container holds.</summary>
	internal static class FileStreamImageEventArgs
	{
		public static NotContaineredItem ToggleVector(int id, SelectedItemType type)
		{
			return new NotContaineredItem(id, type);
		}
	}
}
