using SyneLin.Controls.PropertyGrid;
using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): finds a property-grid row by its id.</summary>
	internal static class StubContext
	{
		internal static bool UpdateDirectory(Dictionary<string, IPropertyGridItem> items, string id, out IPropertyGridItem item)
		{
			return items.TryGetValue(id, out item);
		}
	}
}
