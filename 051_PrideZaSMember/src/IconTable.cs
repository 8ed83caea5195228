using PrideZa.SMember.PropertyGrid;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes the property-grid row of a weld.</summary>
	internal static class IconTable
	{
		internal static WeldDataPGItem UpdateDirectory(string propertyName, object parent, SMemberState state)
		{
			return new WeldDataPGItem(propertyName, parent, state);
		}
	}
}
