using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the file of an item that no container holds.</summary>
	internal static class ConditionFactoryImageEventArgs
	{
		public static void ToggleVector(NotContaineredItem item, string filePath)
		{
			item.FilePath = filePath;
		}
	}
}
