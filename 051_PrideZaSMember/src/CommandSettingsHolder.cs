using PrideZa.SMember.ViewModels;
using System.Windows.Input;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="CommandSettings"/> (declared with its field only), given to it as a static extension member: gives a property-grid view model's section command.
	/// </summary>
	internal static class CommandSettingsHolder
	{
		extension(CommandSettings)
		{
			internal static ICommand UpdateDirectory(ReduxPropertyGridViewModelBase viewModel)
			{
				return viewModel.CssActionCommand;
			}
		}
	}
}
