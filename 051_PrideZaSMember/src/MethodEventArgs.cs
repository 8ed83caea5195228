namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: tells whether a text is empty.</summary>
	internal static class MethodEventArgs
	{
		internal static bool UpdateDirectory(string text)
		{
			return string.IsNullOrEmpty(text);
		}
	}
}
