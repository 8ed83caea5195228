using System.Windows;

namespace SyneLin.WsBase
{
	/// <summary>
	/// Shows the program's error messages.
	/// </summary>
	public static class MessageShowerHelper
	{
		public static MessageBoxResult MsgErrorShow(string message, string caption, MessageBoxButton button, MessageBoxImage image)
		{
			return MessageBox.Show(message, caption, button, image);
		}
	}
}
