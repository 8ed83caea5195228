namespace PrideZa.BasicApplication
{
	/// <summary>
	/// What a program says of itself at its start, for the code it shares with the others: its name,
	/// whether it is the checkbot (Tourone) or runs inside the SyneLin host, and whether it runs
	/// its work synchronously.
	/// </summary>
	public static class GlobalFlags
	{
		public static string ApplicationName { get; set; }

		public static bool IsTouroneCheck { get; set; }

		public static bool IsSyneLinRun { get; set; }

		public static bool IsSynchronized { get; private set; }

		public static void Synchronize(bool synchronize)
		{
			IsSynchronized = synchronize;
		}
	}
}
