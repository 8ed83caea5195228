using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CI.Common
{
	/// <summary>
	/// Helpers for texts.
	/// </summary>
	public static class StringHelper
	{
		/// <summary>Returns the text with its letters stripped of their diacritics (č gives c).</summary>
		public static string RemoveDiacritism(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			var letters = text.Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark);
			return new string(letters.ToArray()).Normalize(NormalizationForm.FormC);
		}

		/// <summary>
		/// The lines of a text (a file's or an XML element's content), blank lines left out; null
		/// for no text.
		/// </summary>
		public static string[] ParseLine(string text)
		{
			if (text == null)
			{
				return null;
			}

			return text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None).Where(line => !string.IsNullOrWhiteSpace(line)).ToArray();
		}

		/// <summary>
		/// The text that a base-64 string carries as UTF-8 (a connection template stored in a design
		/// item, as the connection app's data service writes it).
		/// </summary>
		public static string Base64Decode(string base64)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
		}
	}
}
