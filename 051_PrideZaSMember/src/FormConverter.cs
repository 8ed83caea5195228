using PrideZa.SMember.PropertyGrid;
using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes a property-grid row of radio buttons over a list of items.</summary>
	internal static class FormConverter
	{
		internal static PGRadioButtons UpdateDirectory(string propertyName, object parent, IEnumerable<object> collection)
		{
			return new PGRadioButtons(propertyName, parent, collection);
		}
	}
}
