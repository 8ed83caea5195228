namespace SyneLin.Controls.Html
{
	/// <summary>
	/// The HTML view under the name the tendon designer's views and view model give it: 071's browser
	/// control (<see cref="PrideZa.WebBrowser.Html.HtmlControl"/>), which shows, prints and saves the
	/// generated documents.
	/// </summary>
	public class HtmlControlIE : PrideZa.WebBrowser.Html.HtmlControl
	{
	}
}
