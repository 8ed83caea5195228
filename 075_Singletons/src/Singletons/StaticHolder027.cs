namespace Singletons
{
	/// <summary>Holder of 075's settings command: the settings dialog's header.</summary>
	internal static class StaticHolder027
	{
		// What it stands for is in no file: the text is its key, as a missing string table gives it.
		internal static string Call()
		{
			return "#StaticHolder027";
		}
	}
}
