namespace CI.Common.Extensions
{
	/// <summary>
	/// Helpers for texts shown in the drawings.
	/// </summary>
	public static class String
	{
		/// <summary>
		/// Cuts the text at each separator and joins the pieces with the given one, e.g. puts each
		/// word on its own line.
		/// </summary>
		public static string CutTheText(string text, string separator, string newSeparator)
		{
			return text == null ? null : string.Join(newSeparator, text.Split(new[] { separator }, System.StringSplitOptions.None));
		}
	}
}
