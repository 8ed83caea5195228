namespace SyneLin
{
	/// <summary>
	/// Values that the suite's programs and their automation share.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// The exit code of a program that the automation started and that showed its first-run
		/// dialog: the automation starts it again.
		/// </summary>
		public const int AutomationAppNeedsRestartDueToFirstRunDialogExitCode = 2;

		/// <summary>
		/// The folders under the user's local application data that hold the programs' temporary
		/// files: the suite's folder (SYNELIN, as 077's GetAppTempDir, 094's cache and 108's token
		/// name it) and the working projects' folder in it (TempWS, as 077's GetAppTempWSDir and
		/// 086's SettingsStorage.TempWsDir name it).
		/// </summary>
		public const string SyneLinTempDirName = "SYNELIN";

		public const string WsTempDirName = "TempWS";

		/// <summary>
		/// The diagnostics tag that carries the licence edition, and its values.
		/// </summary>
		public const string IdeaLicenseEditionSentryTagName = "license.edition";

		public const string IdeaLicenseEditionTypePaid = "paid";

		public const string IdeaLicenseEditionTypeTrial = "trial";

		public const string IdeaLicenseEditionTypeEducation = "education";

		/// <summary>
		/// The folder under a project's folder that holds the project's own copy of the application
		/// settings (one file per settings kind).
		/// </summary>
		public const string CCM_ProjectSettingsDir = "ApplicationSettings";

		/// <summary>
		/// The folder of the settings templates, under the suite's folder in the user's local
		/// application data.
		/// </summary>
		public const string SettingsTemplateFolder = "SettingsTemplates";

		/// <summary>
		/// The folder under a project's folder that holds the project's working copies while it is
		/// open (the library entities, the results being calculated).
		/// </summary>
		public const string ProjectTempDirName = "Temp";

		/// <summary>
		/// The suite's version, under which the member app's project service registers (051's
		/// ProjectService).
		/// </summary>
		public static readonly string AssemblyVersion = typeof(Constants).Assembly.GetName().Version.ToString();

		/// <summary>
		/// The command line's custom command (the main controllers' command mode, "-CMD:" followed
		/// by the command); the main window matches it against the lower-cased argument.
		/// </summary>
		public const string CustomCommandParam = "-cmd:";

		/// <summary>
		/// The prefix of the command line's project folder (the folder follows the prefix), and the
		/// argument that is no project to open: their texts are in no file, so each is its key.
		/// </summary>
		public const string ProjectDirectoryParam = "ProjectDirectoryParam";

		/// <summary>The shared libraries folder's prefix, as 066's modules start the programs with it.</summary>
		public const string SharedReposParam = "-libReposPath:";

		public const string SecretEthParam = "SecretEthParam";
	}
}
