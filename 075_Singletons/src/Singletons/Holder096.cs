namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the message that the plug-in manager is not available.</summary>
	internal static class Holder096
	{
		internal static string Invoke()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#Holder096";
		}
	}
}
