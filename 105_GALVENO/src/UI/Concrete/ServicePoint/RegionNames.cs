namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>The names of the single-check window's regions.</summary>
	public static class RegionNames
	{
		public const string MainRegion = "MainRegion";

		public const string DataRegion = "DataRegion";

		public const string StatusBar = "StatusBarRegion";

		public const string Ribbon = "RibbonRegion";
	}
}
