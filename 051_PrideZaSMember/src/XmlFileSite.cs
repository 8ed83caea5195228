using ConModeler.ConnectionPlugIn;
using PrideZa.SMemberStore.States;
using SyneLin.Connections.Data;
using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes a third kind of property-grid row that picks an entity of a connection command.</summary>
	internal static class XmlFileSite
	{
		internal static PGItem UpdateDirectory(string propertyName, object parent, SMemberState state, RequiredPartTypeDescritionArray filter, int designMemberId, IConnectionCmdData data)
		{
			// What this stands for is in no file (which row it makes can't be told: 051's SelectEntityPGItem2 takes the same arguments and AddEntitySelector2 makes that one).
			return null;
		}
	}
}
