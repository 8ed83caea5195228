namespace App.Actions
{
	/// <summary>
	/// Appends the text to the text before it.
	/// </summary>
	internal static class SingletonHolder313
	{
		internal static string Call(string text, string value) => string.Concat(text, value);
	}
}
