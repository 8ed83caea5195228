using System;
using System.Windows.Controls;
using Prism.Services.Dialogs;
using SyneLin.Controls;

namespace PrideZa.SMember
{
	/// <summary>
	/// Shows a message in the suite's message dialog (046's MessageDialog), over the given owner or
	/// the dialog's default one; the callback gets OK once the user has closed it.
	/// </summary>
	public static class DialogServiceExtensions
	{
		public static void ShowMessage(this IDialogService dialogService, MessageDialogParameters parameters, Action<IDialogResult> callback, ContentControl owner)
		{
			MessageDialog dialog = new MessageDialog(parameters.Title, parameters.Message, MessageDesign.Info, MessageButtons.OK, owner);
			if (callback != null)
			{
				dialog.OnResult += (sender, arg) => callback(new DialogResult(ButtonResult.OK));
			}

			dialog.Show();
		}
	}
}
