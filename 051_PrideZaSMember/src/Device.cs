using PrideZa.SMember.ViewModels;
using System.Windows.Input;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets a property-grid view model's member-type command.</summary>
	internal static class Device
	{
		internal static void UpdateDirectory(ReduxPropertyGridViewModelBase viewModel, ICommand command)
		{
			typeof(ReduxPropertyGridViewModelBase).GetProperty(nameof(ReduxPropertyGridViewModelBase.MemberTypeActionCommand)).SetValue(viewModel, command);
		}
	}
}
