namespace GALVENO.StartupApp
{
	/// <summary>
	/// Command line arguments of the start-up program.
	/// </summary>
	internal static class AppConstants
	{
		/// <summary>
		/// Starts the program to export a project into the connection program: the second argument
		/// names the project's file, and closing saves it there without asking.
		/// </summary>
		internal const string ExportInDCImportInCC = "ExportInDCImportInCC";
	}
}
