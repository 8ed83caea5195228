using SyneLin.Controls.PropertyGrid;
using System.Collections;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes a property-grid combo row over a list of items, with its buttons.</summary>
	internal static class ImageToken
	{
		internal static PGComboButtons UpdateDirectory(string propertyName, object parent, IEnumerable items, PGComboButtons.ComboButton[] buttons)
		{
			return new PGComboButtons(propertyName, parent, items, buttons);
		}
	}
}
