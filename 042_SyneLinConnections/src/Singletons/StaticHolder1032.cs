namespace Singletons
{
	/// <summary>A holder of the connection errors: the message format of a beam pair, with the two beam names as its arguments.</summary>
	internal static class StaticHolder1032
	{
		// What it stands for is in no file: the text gives its key, as a missing string table does.
		public static string Invoke()
		{
			return "#1032";
		}
	}
}
