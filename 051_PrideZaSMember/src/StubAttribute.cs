using PrideZa.SMemberStore.States;
using SyneLin.Connections.Data;
using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes the property-grid row that picks a beam of a design member.</summary>
	internal static class StubAttribute
	{
		internal static PGItem UpdateDirectory(string propertyName, object parent, SMemberState state, int designMemberId, IConnectionCmdData data)
		{
			// What this stands for is in no file (no file holds a row of this kind).
			return null;
		}
	}
}
