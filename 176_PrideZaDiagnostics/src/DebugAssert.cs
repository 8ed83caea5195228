namespace PrideZa.Diagnostics
{
	/// <summary>
	/// Checks that only a debug build reports: a state the code should never reach.
	/// </summary>
	public static class DebugAssert
	{
		public static void Fail(string message)
		{
			System.Diagnostics.Debug.Fail(message);
		}
	}
}
