using SyneLin.Controls.PropertyGrid;
using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): keeps a property-grid row under its id.</summary>
	internal static class BookmarkHelper
	{
		internal static void UpdateDirectory(Dictionary<string, IPropertyGridItem> items, string id, IPropertyGridItem item)
		{
			items[id] = item;
		}
	}
}
