using System.Globalization;
using System.Resources;

namespace PrideZa.SMember.Services
{
	/// <summary>
	/// Translation of the report sections' texts (ReportSection.Translate).
	/// </summary>
	internal static class ReportTools
	{
		/// <summary>The key's string in the culture; a key that the manager lacks comes back as itself.</summary>
		public static string Translate(ResourceManager resourceManager, string key, CultureInfo culture)
		{
			return resourceManager.GetString(key, culture) ?? key;
		}
	}
}
