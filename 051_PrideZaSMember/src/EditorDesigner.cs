using ConModeler.ConnectionPlugIn;
using PrideZa.SMember.PropertyGrid;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes the older property-grid row that picks an entity of the connection.</summary>
	internal static class EditorDesigner
	{
		internal static SelectEntityPGItem_Obsolete UpdateDirectory(string propertyName, object parent, SMemberState state, RequiredPartTypeDescritionArray filter, int designMemberId)
		{
			return new SelectEntityPGItem_Obsolete(propertyName, parent, state, filter, designMemberId);
		}
	}
}
