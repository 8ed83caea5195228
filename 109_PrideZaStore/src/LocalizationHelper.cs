namespace PrideZa.Store
{
	/// <summary>
	/// Gives the checkbot's texts in the user's language. No translation table is in the tree, so a text
	/// comes back as it is, as a missing string table entry gives its key.
	/// </summary>
	public static class LocalizationHelper
	{
		public static string Translate(string text)
		{
			return text;
		}
	}
}
