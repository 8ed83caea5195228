using System;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.Controls.Html
{
	/// <summary>
	/// A window that shows an HTML document (a report) in a web browser.
	/// </summary>
	public class HtmlViewer : Window
	{
		private readonly WebBrowser browser = new WebBrowser();

		public HtmlViewer()
		{
			Content = browser;
			Width = 900;
			Height = 700;
		}

		/// <summary>Shows the document at <paramref name="url"/>.</summary>
		public void NavigateUrl(Uri url)
		{
			browser.Navigate(url);
		}
	}
}
