using SyneLin.Controls.PropertyGrid;
using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes the rows of a property grid by their ids.</summary>
	internal static class ControlList
	{
		internal static Dictionary<string, IPropertyGridItem> UpdateDirectory()
		{
			return new Dictionary<string, IPropertyGridItem>();
		}
	}
}
