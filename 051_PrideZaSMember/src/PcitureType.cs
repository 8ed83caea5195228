using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the property name of a property-grid row.</summary>
	internal static class PcitureType
	{
		internal static string UpdateDirectory(IPropertyGridItem item)
		{
			return item.Name;
		}
	}
}
