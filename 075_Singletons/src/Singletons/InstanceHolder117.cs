namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the message that the import failed.</summary>
	internal static class InstanceHolder117
	{
		internal static string Call()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#InstanceHolder117";
		}
	}
}
