using System.Windows;

namespace PrideZa.Controls.Common
{
	/// <summary>
	/// Keeps the window that the launcher's error dialogs are shown over.
	/// </summary>
	public sealed class AppErrorHandling
	{
		/// <summary>
		/// The window registered last, or null.
		/// </summary>
		public Window Provider { get; private set; }

		public void RegisterProvider(Window provider)
		{
			this.Provider = provider;
		}
	}
}
