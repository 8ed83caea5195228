namespace CI.StructModelPresentation
{
	/// <summary>
	/// The regions of the structural model program's main window, by name (075's Bootstrapper
	/// places the ribbon, the status bar and the start page into them).
	/// </summary>
	public static class RegionNames
	{
		public const string RibbonToolBarRegion = "RibbonToolBarRegion";

		public const string StatusBarRegion = "StatusBarRegion";

		public const string AppPanelMainRegion = "AppPanelMainRegion";
	}
}
