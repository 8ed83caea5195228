namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the message that the settings are not available.</summary>
	internal static class SingletonHolder32
	{
		internal static string Invoke()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#SingletonHolder32";
		}
	}
}
