using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets the member a combo row takes as its value.</summary>
	internal static class SolutionSet
	{
		internal static void UpdateDirectory(PGCombo combo, string selectedValuePath)
		{
			combo.SelectedValuePath = selectedValuePath;
		}
	}
}
