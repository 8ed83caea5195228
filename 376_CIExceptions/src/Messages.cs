namespace CI.Exceptions
{
	/// <summary>
	/// The messages of CI's exceptions. Their texts are not in the tree, so each gives back its
	/// key, as a missing string table does.
	/// </summary>
	public static class Messages
	{
		public static string INVALID_GROUP_VALUES => nameof(INVALID_GROUP_VALUES);

		public static string INDEX_IS_OUT_OF_RANGE => nameof(INDEX_IS_OUT_OF_RANGE);

		public static string INVALID_RESULT_TYPE => nameof(INVALID_RESULT_TYPE);
	}
}
