namespace PrideZa.AppAutomation
{
	using System.IO;

	/// <summary>
	/// The files of an automated run (051's member module writes its report into a folder it makes
	/// sure of first).
	/// </summary>
	public static class AutomationFileFields
	{
		public static void CreateDirectoryIfNotExists(string path)
		{
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
		}
	}
}
