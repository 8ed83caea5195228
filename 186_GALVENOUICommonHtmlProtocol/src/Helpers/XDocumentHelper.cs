using System;
using System.IO;
using System.Text.RegularExpressions;

namespace GALVENO.UI.Common.HtmlProtocol.Helpers
{
	/// <summary>Writes a report's HTML in other forms.</summary>
	public static class XDocumentHelper
	{
		private static readonly Regex Source = new Regex("(<img\\b[^>]*?\\bsrc=)([\"'])([^\"']+)\\2", RegexOptions.IgnoreCase);
		private static readonly Regex StyleSheet = new Regex("<link\\b[^>]*?\\bhref=([\"'])([^\"']+\\.css)\\1[^>]*>", RegexOptions.IgnoreCase);

		/// <summary>
		/// Saves the report as one file: the pictures that it takes from files beside it go in as data
		/// and its style sheets as style elements, so that the file shows the same away from its folder
		/// (the detailed protocol zips the folder instead). What it takes from elsewhere stays a link.
		/// </summary>
		public static void SaveAsCompactReport(string reportFile, string compactFile)
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(reportFile));
			string html = File.ReadAllText(reportFile);
			html = StyleSheet.Replace(html, m => LocalFile(folder, m.Groups[2].Value) is string css ? "<style>" + File.ReadAllText(css) + "</style>" : m.Value);
			html = Source.Replace(html, m => LocalFile(folder, m.Groups[3].Value) is string picture
				? m.Groups[1].Value + m.Groups[2].Value + "data:image/" + Path.GetExtension(picture).TrimStart('.').ToLowerInvariant().Replace("jpg", "jpeg").Replace("svg", "svg+xml")
					+ ";base64," + Convert.ToBase64String(File.ReadAllBytes(picture)) + m.Groups[2].Value
				: m.Value);
			File.WriteAllText(compactFile, html);
		}

		private static string LocalFile(string folder, string link)
		{
			if (link.StartsWith("data:", StringComparison.OrdinalIgnoreCase) || Uri.TryCreate(link, UriKind.Absolute, out Uri uri) && !uri.IsFile)
				return null;
			string path = Path.Combine(folder, Uri.UnescapeDataString(link).Replace('/', Path.DirectorySeparatorChar));
			return File.Exists(path) ? path : null;
		}
	}
}
