using PrideZa.SMember.ViewModels;
using System.Windows.Input;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives a property-grid view model's member-type command.</summary>
	internal static class EditorOptions
	{
		internal static ICommand UpdateDirectory(ReduxPropertyGridViewModelBase viewModel)
		{
			return viewModel.MemberTypeActionCommand;
		}
	}
}
