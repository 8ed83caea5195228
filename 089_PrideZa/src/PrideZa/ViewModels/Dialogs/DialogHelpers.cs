using System;
using System.Windows;
using PrideZa.License.Exceptions;

namespace PrideZa.ViewModels.Dialogs
{
	/// <summary>
	/// Dialogs of the launcher that are shown from outside its windows.
	/// </summary>
	public static class DialogHelpers
	{
		/// <summary>
		/// Tells the user why the licence refused the program (the refusal's message), on the
		/// application's thread. The seat is reserved on another thread while the application's thread
		/// waits for it, so the dialog is queued there rather than waited for.
		/// </summary>
		public static void LicenseErrorDialog(LicenseException exception)
		{
			Application.Current?.Dispatcher.BeginInvoke(new Action(() => MessageBox.Show(exception.Message, Application.Current.MainWindow?.Title ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Error)));
		}
	}
}
