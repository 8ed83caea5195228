namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// The names of the single-check window's views in its regions; each value equals its name.
	/// </summary>
	internal static class ViewNames
	{
		public const string MainStatusBar = "MainStatusBar";
		public const string ResultsView = "ResultsView";
	}
}
