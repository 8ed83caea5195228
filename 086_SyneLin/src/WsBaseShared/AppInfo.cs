using System.Diagnostics;
using System.IO;
using PrideZa.Diagnostics;

namespace SyneLin.WsBaseShared
{
	/// <summary>
	/// Where a program's diagnostics pipe is reached: its name and the file its data is logged to
	/// (158's App hands both to the diagnostics).
	/// </summary>
	public static class AppInfo
	{
		/// <summary>The diagnostics pipe of this process.</summary>
		public static string GetDiagnosticsPipeName()
		{
			return "PrideZaDiagnostics." + Process.GetCurrentProcess().Id;
		}

		/// <summary>The file in the log folder that the diagnostics pipe's data is logged to.</summary>
		public static string GetDiagnosticsPipeDataPath()
		{
			return Path.Combine(IdeaDiagnostics.DefaultLogFolder, GetDiagnosticsPipeName() + ".log");
		}
	}
}
