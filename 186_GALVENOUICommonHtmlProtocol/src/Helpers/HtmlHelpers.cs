using System.Text.RegularExpressions;

namespace GALVENO.UI.Common.HtmlProtocol.Helpers
{
	/// <summary>
	/// Reads parts of an HTML document's text.
	/// </summary>
	public static class HtmlHelpers
	{
		private static readonly Regex Body = new Regex(@"<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);

		/// <summary>The content of the text's body element; the text itself where it has none (it is a body's content already).</summary>
		public static string GetHtmlBodyFromText(string text)
		{
			Match body = Body.Match(text ?? string.Empty);
			return body.Success ? body.Groups[1].Value : text;
		}
	}
}
