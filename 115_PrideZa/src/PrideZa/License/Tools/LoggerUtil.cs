using System;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// Helpers for the names the licence classes give their loggers.
	/// </summary>
	public static class LoggerUtil
	{
		/// <summary>
		/// Cuts the prefix off the name if the name starts with it: "ISeatStatus" with "I" gives
		/// "SeatStatus".
		/// </summary>
		public static string IfStarts(this string name, string prefix)
		{
			return name.StartsWith(prefix, StringComparison.Ordinal) ? name.Substring(prefix.Length) : name;
		}
	}
}
