namespace SyneLin.WsCommon
{
	/// <summary>
	/// The folders a program of the suite works with: the one it is installed in, the one that
	/// holds its data (settings, logs, caches) and the one that holds the user's projects.
	/// </summary>
	public class PrideZaFolderSetInfo
	{
		public string ProgramFolder { get; set; }

		public string DataFolder { get; set; }

		public string ProjectsFolder { get; set; }
	}
}
