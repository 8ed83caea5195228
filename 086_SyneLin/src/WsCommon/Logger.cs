using System.IO;

namespace SyneLin.WsCommon
{
	/// <summary>
	/// Where the program keeps its log files in its product folder (Logs), and whether they may be
	/// sent with an error report (the error reporting service is not contacted).
	/// </summary>
	public static class Logger
	{
		public static string LogFolder { get; private set; }

		public static bool SendLogs { get; private set; }

		public static void InitFileStorage(string productDirectory, bool sendLogs)
		{
			LogFolder = Path.Combine(productDirectory, "Logs");
			Directory.CreateDirectory(LogFolder);
			SendLogs = sendLogs;
		}
	}
}
