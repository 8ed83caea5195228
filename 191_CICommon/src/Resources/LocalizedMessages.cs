namespace CI.Common.Resources
{
	/// <summary>
	/// The common localized texts. No translation table ships with the parts, so each text is its key (a format text keeps its placeholder).
	/// </summary>
	public static class LocalizedMessages
	{
		public static string String_Isolated => nameof(String_Isolated);

		public static string String_CombinationIDfStr => nameof(String_CombinationIDfStr) + " {0}";
	}
}
