namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// The names of the single-check window's regions, as its view model looks them up (the status
	/// bar's region is the one that its other lookups name "StatusBarRegion").
	/// </summary>
	internal static class RegionNames
	{
		public const string MainRegion = "MainRegion";
		public const string DataRegion = "DataRegion";
		public const string StatusBar = "StatusBarRegion";
		public const string Ribbon = "Ribbon";
	}
}
