/*
 * Shared string constants used as names for windows, services, directories and options, plus a
 * TimeLimit property that returns 180000 on every read.
 */
namespace SyneLin.WsBase
{
    public static class WsBaseNames
    {
        public const string WsWindow = "WsWindow";
		public const string ReportAssembler = "ReportAssembler";

        public const string TempDirReport = "TempDirReport";
        public const string ReportTemp = "ReportTemp";
		public const string SolverOptions = "SolverOptions";

		public const string ProjectWorkingDir = "ProjectWorkingDir";
		public const string ProjectArchivDir = "Archiv";

		/// <summary>
		/// A property rather than a const, so its value is read at run time and not copied into
		/// calling assemblies.
		/// </summary>
		public static int TimeLimit { get { return 180000; } }

		//for UserControls
		public const string ItemsStorageServiceName = "ItemsStorageManager";
		public const string AccessValidationServiceName = "AccessValidationService";

    }
}
