namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the message that the members import failed.</summary>
	internal static class ImportErrorMessage
	{
		internal static string Create()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#ImportErrorMessage";
		}
	}
}
