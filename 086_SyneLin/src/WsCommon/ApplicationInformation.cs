using System;
using System.IO;

namespace SyneLin.WsCommon
{
	/// <summary>
	/// Where the suite's programs hand data to each other: the data exchange folder in PrideZa in
	/// the user's local application data (a program started by another reads its input there).
	/// </summary>
	public static class ApplicationInformation
	{
		public static string DataExchangeFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa", "DataExchange");
	}
}
