using System.IO;

namespace CI.Common
{
	/// <summary>
	/// The names of the folders and files that a project keeps its data in.
	/// </summary>
	public static class DefaultFileNames
	{
		/// <summary>The folder of the analysis models, in the working folder of a project.</summary>
		public const string AnalysisModelDirectory = "AnalysisModel";

		/// <summary>The start of the name of the folder that holds a project beside its source file.</summary>
		public const string PrideZaDir = "PrideZa_";

		/// <summary>The folder of the project's own data, in the project's root folder.</summary>
		public const string ProjectDir = "Project";

		/// <summary>The folder of the modeler's data.</summary>
		public const string ModelerDataDirectory = "ModelerData";

		/// <summary>The folder of the connections.</summary>
		public const string ConnectionDir = "Connections";

		/// <summary>The folder of the summaries, in the project's folder.</summary>
		public const string SummaryDirectory = "Summary";

		/// <summary>The folder of the imported loads, in the project's folder.</summary>
		public const string LoadsImportDirectory = "LoadsImport";

		/// <summary>The database of the structural model.</summary>
		public const string StructModelDatabase = "StructModel.db";

		/// <summary>The folder of the results of the K2 solver, in the folder of an analysis model.</summary>
		public const string K2SolverRelativeResultLocation = "K2Results";

		/// <summary>The folder of the results of the TA solver, in the folder of an analysis model.</summary>
		public const string TASolverRelativeResultLocation = "TAResults";

		/// <summary>The folder of the results of the AxisVM solver, in the folder of an analysis model.</summary>
		public const string AxisRelativeResultLocation = "AxisResults";

		/// <summary>The name of the file of the modeler's connection data.</summary>
		public const string ModelerConnDataFile = "ConnData";

		/// <summary>The extension of the file of the last variant, in XML.</summary>
		public const string LastVarXmlExtension = ".xml";

		/// <summary>The extension of the temporary file of the tendon designer's axes.</summary>
		public const string TendonDesignerExtensionAxisTemp = ".axtmp";

		/// <summary>The extension of the backup of that temporary file.</summary>
		public const string TendonDesignerExtensionAxisTempBak = ".axbak";

		private const string CheckResultsDirectory = "CheckResults";

		/// <summary>Gets the folder of the analysis models of a working folder.</summary>
		public static string GetAnalysisModelDir(string workingDirectory)
		{
			return Path.Combine(workingDirectory, AnalysisModelDirectory);
		}

		/// <summary>Gets the database of the structural model of a working folder.</summary>
		public static string GetStructModelPath(string workingDirectory)
		{
			return Path.Combine(workingDirectory, StructModelDatabase);
		}

		/// <summary>Gets the folder of the check results of a working folder.</summary>
		public static string GetCheckResultsDirectory(string workingDirectory)
		{
			return Path.Combine(workingDirectory, CheckResultsDirectory);
		}

		/// <summary>Gets the store of the check results of a working folder.</summary>
		public static string GetCheckResultsPath(string workingDirectory)
		{
			return Path.Combine(GetCheckResultsDirectory(workingDirectory), "CheckResults.db");
		}
	}
}
