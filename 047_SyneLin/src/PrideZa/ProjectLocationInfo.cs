namespace PrideZa
{
	using System.IO;

	/// <summary>
	/// Where an open project lives on disk: Root is its folder, TempDir its working copy, removed
	/// on close when the project asks for it.
	/// </summary>
	public class ProjectLocationInfo
	{
		/// <summary>The file of the library entities that the check applications share.</summary>
		public const string LibEntReposFileName = "LibEntities.lbe";

		public string Root { get; set; }

		public string TempDir { get; set; }

		public string TempLibEntReposFile() => Path.Combine(TempDir ?? Root, LibEntReposFileName);

		/// <summary>The folder of the results, in the project's folder and in its temp folder.</summary>
		public const string ResultsDirName = "Results";

		/// <summary>The project's folder, as the project's files name it.</summary>
		public string ProjectDir => Root;

		/// <summary>The folder of the library entities that the project works with: their working copy's.</summary>
		public string LibraryDir => Path.GetDirectoryName(TempLibEntReposFile());

		/// <summary>The project's own file of library entities, and its working copy in the temp folder.</summary>
		public string ProjectCssFile => Path.Combine(Root, LibEntReposFileName);

		public string CssFile => TempLibEntReposFile();

		/// <summary>The saved connections (a file each), and the folders they are unpacked to while the project is open.</summary>
		public string ConnectionsDir => Path.Combine(Root, CI.Common.DefaultFileNames.ConnectionDir);

		public string TempConnectionsDir => Path.Combine(TempDir ?? Root, CI.Common.DefaultFileNames.ConnectionDir);

		/// <summary>The substructures' saved results, and the results being calculated (a folder each).</summary>
		public string ResultsDir => Path.Combine(Root, ResultsDirName);

		public string TempResultsDir => Path.Combine(TempDir ?? Root, ResultsDirName);

		/// <summary>The project's temp folder and its working folder, under the names 020's CloseProjectAction reads (it copies each temp subfolder's telemetry file into the working folder).</summary>
		public string TempFolderPath => TempDir;

		public string WorkingFolderPath => Root;

		/// <summary>The project's folder, under the name 020's AssignProjectAction names itself by.</summary>
		public string ProjectPath => Root;

		/// <summary>The project's name: its folder's name.</summary>
		public string ProjectName => Path.GetFileName(Root?.TrimEnd('\\', '/'));

		/// <summary>
		/// The folder in which the project keeps the shared settings of an app view profile (020's
		/// OpenProjectAction: steel or concrete, whose settings are kept apart), under the project's folder.
		/// </summary>
		public string GetAppViewProfileId(SyneLin.WsLibCssService.MaterialType appViewProfile) => Path.Combine(Root, appViewProfile.ToString());

		/// <summary>Sets the project's folder and its temp folder (under the project's folder, unless another is given).</summary>
		public void FixUpPathNames(string projectDir, string tempDir)
		{
			Root = projectDir;
			TempDir = tempDir ?? Path.Combine(projectDir, SyneLin.Constants.ProjectTempDirName);
		}

		/// <summary>The project's folder, under the name 020's CreateProjectAction names itself by.</summary>
		public string FilePath => Root;

		/// <summary>
		/// The project's folder, its reports' folder, and its substructures' calculation and report
		/// settings files, in the folder or in the temp folder (051's ProjectService).
		/// </summary>
		public string ProjectFolder => Root;

		public string ReportsDir => Path.Combine(Root, "Reports");

		public string GetCalculationSettingsFile(bool temp) => ProjectsDirectoryStructureHelper.GetSubStructuresCalcSettingsPath(this, temp);

		public string GetReportSettingsFile(bool temp) => ProjectsDirectoryStructureHelper.GetSubStructuresReportSettingsPath(this, temp);
	}
}
