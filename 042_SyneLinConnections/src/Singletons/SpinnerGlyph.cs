namespace Singletons
{
	/// <summary>A holder of the connection errors: a message format filled with its two arguments.</summary>
	internal static class SpinnerGlyph
	{
		public static string Invoke(string format, string first, string second)
		{
			return string.Format(format, first, second);
		}
	}
}
