using PrideZa.SMember.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets the member a radio-button row takes as its value.</summary>
	internal static class ActivatorLoader
	{
		internal static void UpdateDirectory(PGRadioButtons item, string selectedValuePath)
		{
			item.SelectedValuePath = selectedValuePath;
		}
	}
}
