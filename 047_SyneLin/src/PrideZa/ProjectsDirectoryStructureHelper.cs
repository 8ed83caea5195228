using System;
using System.Globalization;
using System.IO;
using GALVENO.StructModel.Structure;
using PrideZa.AppAutomation;

namespace PrideZa
{
	/// <summary>
	/// The layout of a project's folders: where its info, settings, connections and substructures'
	/// working folders lie, in the project's folder and in its temp folder.
	/// </summary>
	public static class ProjectsDirectoryStructureHelper
	{
		public const string ProjectInfoFileName = "ProjectInfo.xml";

		public const string CalcSettingsFileName = "CalculationSettings.xml";

		public const string ReportSettingsFileName = "ReportSettings.xml";

		public static string GetProjectInfoFullPath(ProjectLocationInfo projectLocation)
		{
			return Path.Combine(projectLocation.Root, ProjectInfoFileName);
		}

		/// <summary>
		/// Makes the project's temp folders. A project without a temp folder of its own gets one
		/// under the suite's temp folder, named after the project's id.
		/// </summary>
		public static void InitProjectTemp(ProjectLocationInfo projectLocation, IApplicationConfig appConfig, ProjectInfo projectInfo)
		{
			if (string.IsNullOrEmpty(projectLocation.TempDir))
			{
				projectLocation.TempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), SyneLin.Constants.SyneLinTempDirName, SyneLin.Constants.WsTempDirName, projectInfo.ProjectId.ToString("N"));
			}

			Directory.CreateDirectory(projectLocation.TempResultsDir);
			Directory.CreateDirectory(projectLocation.TempConnectionsDir);
		}

		public static string GetSubstructureWorkingDir(ProjectLocationInfo projectLocation, int substructureId)
		{
			return Path.Combine(projectLocation.TempResultsDir, substructureId.ToString(CultureInfo.InvariantCulture));
		}

		public static string GetConnectionWorkingDir(ProjectLocationInfo projectLocation, IConnectionPoint connectionPoint)
		{
			return Path.Combine(projectLocation.TempConnectionsDir, connectionPoint.Id.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>A connection's project file, given relative to the model's working folder.</summary>
		public static string GetConnectionProjectAbsolutePath(string structModelWorkingDirectory, string projectFileName)
		{
			return Path.GetFullPath(Path.Combine(structModelWorkingDirectory, projectFileName));
		}

		/// <summary>The substructures' calculation settings, in the project's folder or in its temp folder.</summary>
		public static string GetSubStructuresCalcSettingsPath(ProjectLocationInfo projectLocation, bool temp)
		{
			return Path.Combine(temp ? projectLocation.TempDir : projectLocation.Root, CalcSettingsFileName);
		}

		public static string GetSubStructuresReportSettingsPath(ProjectLocationInfo projectLocation, bool temp)
		{
			return Path.Combine(temp ? projectLocation.TempDir : projectLocation.Root, ReportSettingsFileName);
		}

		/// <summary>The full path of the folder that the user chose for projects, made where it is missing.</summary>
		public static string ValidateUserProjectsDir(string dir)
		{
			return Directory.CreateDirectory(Path.GetFullPath(dir)).FullName;
		}
	}
}
