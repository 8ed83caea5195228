namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// The messages of the result readers' exceptions. Their texts are not in the tree, so each
	/// gives back its key, as a missing string table does.
	/// </summary>
	internal static class SR
	{
		public static string ResultPointArray => nameof(ResultPointArray);

		public static string ArgumentOutOfRange => nameof(ArgumentOutOfRange);
	}
}
