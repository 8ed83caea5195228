using ConModeler.ConnectionPlugIn;
using PrideZa.SMember.PropertyGrid;
using Unity;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes the property-grid row that picks an entity of the connection.</summary>
	internal static class OptionsConverter
	{
		internal static SelectEntityPGItem UpdateDirectory(string propertyName, object parent, string collectionPropName, string filterPropertyName, RequiredPartTypeDescritionArray filter, IUnityContainer container)
		{
			return new SelectEntityPGItem(propertyName, parent, collectionPropName, filterPropertyName, filter, container);
		}
	}
}
