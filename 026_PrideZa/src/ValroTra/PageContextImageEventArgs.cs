using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the name of an item that no container holds.</summary>
	internal static class PageContextImageEventArgs
	{
		public static void ToggleVector(NotContaineredItem item, string name)
		{
			item.Name = name;
		}
	}
}
