using System.Windows;

namespace PrideZa.Controls.Extensions
{
	public static class WindowExtensions
	{
		/// <summary>
		/// Shows the launcher's message box over the window, kept above other windows while it is open.
		/// </summary>
		public static MessageBoxResult ShowMessageCaptionOnTopMost(this Window window, string message, MessageBoxButton buttons, MessageBoxImage icon)
		{
			bool topmost = window.Topmost;
			window.Topmost = true;
			try
			{
				return PrideZa.Controls.MessageBox.Show(window, message, buttons, icon);
			}
			finally
			{
				window.Topmost = topmost;
			}
		}
	}
}
