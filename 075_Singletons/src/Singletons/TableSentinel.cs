namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the model load's description.</summary>
	internal static class TableSentinel
	{
		internal static string Call()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#TableSentinel";
		}
	}
}
