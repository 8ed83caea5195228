using PrideZa.SMember.ViewModels;
using System.Windows.Input;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives a property-grid view model's material command.</summary>
	internal static class DiskEventArgs
	{
		internal static ICommand UpdateDirectory(ReduxPropertyGridViewModelBase viewModel)
		{
			return viewModel.MaterialActionCommand;
		}
	}
}
