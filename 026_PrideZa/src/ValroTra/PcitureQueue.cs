namespace ValroTra
{
	/// <summary>A holder of the BIM material check's message: Its first text.</summary>
	internal static class PcitureQueue
	{
		// What it stands for is in no file: the text is its key, as a missing string table gives it.
		public static string ToggleVector()
		{
			return "#PcitureQueue";
		}
	}
}
