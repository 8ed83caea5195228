namespace GALVENO.UI.Common.Properties
{
	/// <summary>
	/// The application framework's string table. Its texts are not in the tree: an entry gives its key.
	/// </summary>
	public static class AppStrings
	{
		public static string HelpLinkGeneral => "HelpLinkGeneral";

		public static string RecentProjectCouldNotBeOpened => "RecentProjectCouldNotBeOpened";
	}
}
