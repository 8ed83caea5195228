namespace K2.Resources
{
	/// <summary>
	/// The messages of the result readers' exceptions. Their texts are not in the tree, so each
	/// gives back its key, as a missing string table does.
	/// </summary>
	internal static class ResultMessages
	{
		public static string ResultValueIsNull => nameof(ResultValueIsNull);

		public static string IndexIsOutOfRange => nameof(IndexIsOutOfRange);

		public static string ResultTypeIsUnknown => nameof(ResultTypeIsUnknown);
	}
}
