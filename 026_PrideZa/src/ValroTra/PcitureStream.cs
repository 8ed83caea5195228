namespace ValroTra
{
	/// <summary>A holder of the BIM import's questions: A text of the question (also its title).</summary>
	internal static class PcitureStream
	{
		// What it stands for is in no file: the text is its key, as a missing string table gives it.
		public static string ToggleVector()
		{
			return "#PcitureStream";
		}
	}
}
