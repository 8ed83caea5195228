using SyneLin.Controls.PropertyGrid;
using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the rows of a property grid.</summary>
	internal static class MenuItemOptions
	{
		internal static IEnumerable<IPropertyGridItem> UpdateDirectory(Dictionary<string, IPropertyGridItem> items)
		{
			return items.Values;
		}
	}
}
