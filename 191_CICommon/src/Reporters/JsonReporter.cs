namespace CI.Common.Reporters
{
	/// <summary>
	/// The reporter that a check is handed with its parameters (020's external check creator makes
	/// it of the program's and the project's names). What it reports, and where, is in no file: it
	/// keeps the two names.
	/// </summary>
	public class JsonReporter
	{
		public JsonReporter(string applicationName, string projectName)
		{
			ApplicationName = applicationName;
			ProjectName = projectName;
		}

		public string ApplicationName { get; }

		public string ProjectName { get; }
	}
}
