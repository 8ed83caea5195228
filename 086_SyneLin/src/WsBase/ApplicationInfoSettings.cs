namespace SyneLin.WsBase
{
	/// <summary>
	/// The running program's name and the name of its log file, set first thing by its App.
	/// </summary>
	public static class ApplicationInfoSettings
	{
		public static string LoggerName { get; private set; }

		public static void SetAppName(string name)
		{
			SharedAppData.ApplicationName = name;
		}

		public static void SetLoggerName(string name)
		{
			LoggerName = name;
		}
	}
}
