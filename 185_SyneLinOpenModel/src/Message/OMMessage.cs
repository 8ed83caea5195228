using System;
using System.Windows;
using PrideZa.Diagnostics;

namespace SyneLin.OpenModel.Message
{
	/// <summary>
	/// Tells the user of a failure in open-model work and writes it to the log.
	/// </summary>
	public static class OMMessage
	{
		/// <summary>
		/// Logs the exception under the name of the place where it was caught, then shows its
		/// message in an error box, over the owner window where one is given.
		/// </summary>
		public static void ShowException(IIdeaLogger logger, string source, Exception exception, Window owner)
		{
			logger?.LogError(source, exception);
			string text = exception?.Message ?? source;
			if (owner != null)
			{
				MessageBox.Show(owner, text, source, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			else
			{
				MessageBox.Show(text, source, MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}
	}
}
