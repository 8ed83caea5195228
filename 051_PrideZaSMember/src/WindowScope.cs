using PrideZa.SMember.ViewModels;
using System.Windows.Input;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets a property-grid view model's material command.</summary>
	internal static class WindowScope
	{
		internal static void UpdateDirectory(ReduxPropertyGridViewModelBase viewModel, ICommand command)
		{
			typeof(ReduxPropertyGridViewModelBase).GetProperty(nameof(ReduxPropertyGridViewModelBase.MaterialActionCommand)).SetValue(viewModel, command);
		}
	}
}
