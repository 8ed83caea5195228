namespace CI.Common
{
	/// <summary>
	/// Numbers of the shared values (<see cref="DE"/>) that restrict what a report's reader may do.
	/// The licence that sets them is not in the tree, so they are absent and nothing is restricted.
	/// </summary>
	public static class DataKey
	{
		public const int DisablePrint = 872;

		public const int DisableCopy = 873;
	}
}
