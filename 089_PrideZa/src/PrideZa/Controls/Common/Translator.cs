namespace PrideZa.Controls.Common
{
	/// <summary>
	/// Translates the launcher's keys (<see cref="TextResources"/>).
	/// </summary>
	public static class Translator
	{
		private static readonly TextResources textResources = new TextResources();

		/// <summary>
		/// The key's text, followed by the key in brackets when the text differs from it, so that a log
		/// line names the key it was written with.
		/// </summary>
		public static string TranslateWithCode(string key)
		{
			string text = textResources.Get(key);
			return text == key ? key : text + " [" + key + "]";
		}
	}
}
