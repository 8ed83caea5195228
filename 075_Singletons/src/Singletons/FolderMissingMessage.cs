namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the message that a folder does not exist.</summary>
	internal static class FolderMissingMessage
	{
		internal static string Invoke()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#c1bbda9eb65e75a6247c636322e869dcf";
		}
	}
}
