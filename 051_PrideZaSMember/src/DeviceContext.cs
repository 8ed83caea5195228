using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets the member a combo row shows of its items.</summary>
	internal static class DeviceContext
	{
		internal static void UpdateDirectory(PGCombo combo, string displayMemberPath)
		{
			combo.DisplayMemberPath = displayMemberPath;
		}
	}
}
