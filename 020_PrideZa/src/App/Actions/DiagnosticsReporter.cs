namespace App.Actions
{
	/// <summary>
	/// The check and the report around the project data's flag (020's ProjectSynchronizer): what the
	/// numbered check asks and where the report goes is in no file.
	/// </summary>
	internal static class DiagnosticsReporter
	{
		// What it stands for is in no file.
		internal static bool Check(int id) => false;

		// What it stands for is in no file.
		internal static void Report(int id, bool value)
		{
		}
	}
}
