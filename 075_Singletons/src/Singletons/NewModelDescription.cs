namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the new model command's description.</summary>
	internal static class NewModelDescription
	{
		internal static string Invoke()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#c0bd1042d0ff00f9708e775698ace9809";
		}
	}
}
