namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the caption of the messages that a module is not available.</summary>
	internal static class Holder010
	{
		internal static string Invoke()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#Holder010";
		}
	}
}
