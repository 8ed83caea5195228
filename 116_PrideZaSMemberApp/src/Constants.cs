using System;
using System.IO;

namespace PrideZa.SMemberApp
{
	/// <summary>
	/// The member app's names: its log and program name, the product name, the id it reports
	/// errors and its service use under, and the product folder that holds its configuration,
	/// error and update files.
	/// </summary>
	public static class Constants
	{
		public const string MainApp = "SMember";

		public const string ProductName = "SMember";

		public const string SteelMemberProjectId = SyneLin.WsBase.ApplicationBase.MemberName;

		public static readonly string IdeaDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa", ProductName);
	}
}
