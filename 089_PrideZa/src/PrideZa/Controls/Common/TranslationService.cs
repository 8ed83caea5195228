using System.Collections;
using System.Globalization;
using System.Resources;

namespace PrideZa.Controls.Common
{
	/// <summary>
	/// The language of the launcher's texts and the string table that the modules read in it.
	/// </summary>
	public static class TranslationService
	{
		public static CultureInfo GetCurrentLanguage()
		{
			return CultureInfo.CurrentUICulture;
		}

		/// <summary>
		/// The language's tag, e.g. "en-US".
		/// </summary>
		public static string GetLocalizationString(CultureInfo culture)
		{
			return culture.Name;
		}

		/// <summary>
		/// Writes the launcher's texts in the language of <paramref name="tag"/> into a resource file; the
		/// texts the language lacks are left out.
		/// </summary>
		public static void ExportStrTable(string tag, string fileName)
		{
			ResourceSet texts = PrideZa.Properties.Resources.ResourceManager.GetResourceSet(new CultureInfo(tag), true, true);
			using (var writer = new ResourceWriter(fileName))
			{
				if (texts != null)
				{
					foreach (DictionaryEntry text in texts)
					{
						writer.AddResource((string)text.Key, text.Value as string);
					}
				}
			}
		}
	}
}
