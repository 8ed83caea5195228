namespace SyneLin.WsBase.Settings
{
	/// <summary>
	/// Where the program keeps its settings templates: the folder (under the suite's folder in the
	/// user's local application data) that the program sets at its start.
	/// </summary>
	public class TemplateManager
	{
		public static TemplateManager Instance { get; } = new TemplateManager();

		public string TemplateFolder { get; private set; } = SyneLin.Constants.SettingsTemplateFolder;

		public void SetTemplateFolder(string templateFolder)
		{
			TemplateFolder = templateFolder;
		}
	}
}
