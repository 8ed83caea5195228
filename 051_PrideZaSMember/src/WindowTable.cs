using PrideZa.SMember.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets the member a radio-button row shows of its items.</summary>
	internal static class WindowTable
	{
		internal static void UpdateDirectory(PGRadioButtons item, string displayMemberPath)
		{
			item.DisplayMemberPath = displayMemberPath;
		}
	}
}
