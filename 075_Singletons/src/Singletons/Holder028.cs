namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the message that a model could not be loaded from a folder.</summary>
	internal static class Holder028
	{
		internal static string Invoke()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#Holder028";
		}
	}
}
