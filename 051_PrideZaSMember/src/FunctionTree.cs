using PrideZa.SMember.ViewModels;
using System.Windows.Input;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets a property-grid view model's section command.</summary>
	internal static class FunctionTree
	{
		internal static void UpdateDirectory(ReduxPropertyGridViewModelBase viewModel, ICommand command)
		{
			typeof(ReduxPropertyGridViewModelBase).GetProperty(nameof(ReduxPropertyGridViewModelBase.CssActionCommand)).SetValue(viewModel, command);
		}
	}
}
