using ConModeler.ConnectionPlugIn;
using PrideZa.SMember.PropertyGrid;
using PrideZa.SMemberStore.States;
using SyneLin.Connections.Data;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes the property-grid row that picks an entity of a connection command.</summary>
	internal static class ConfigTree
	{
		internal static SelectEntityPGItem2 UpdateDirectory(string propertyName, object parent, SMemberState state, RequiredPartTypeDescritionArray filter, int designMemberId, IConnectionCmdData data)
		{
			return new SelectEntityPGItem2(propertyName, parent, state, filter, designMemberId, data);
		}
	}
}
