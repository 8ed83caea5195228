namespace ValroTra
{
	/// <summary>A holder of the BIM import's questions: The title of the question whether to synchronize all.</summary>
	internal static class ControlInvoker
	{
		// What it stands for is in no file: the text is its key, as a missing string table gives it.
		public static string ToggleVector()
		{
			return "#ControlInvoker";
		}
	}
}
