using System.Globalization;

namespace PrideZa.BasicApplication
{
	/// <summary>
	/// The culture the program's texts are shown in: the translation table's (PrideZa.Translation).
	/// </summary>
	public class TranslationManager
	{
		public static TranslationManager Instance { get; } = new TranslationManager();

		public CultureInfo CurrentCulture
		{
			get { return PrideZa.Translation.Resources.Culture; }
			set { PrideZa.Translation.Resources.Culture = value; }
		}
	}
}
