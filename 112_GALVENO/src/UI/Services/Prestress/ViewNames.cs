/*
 * Defines string constants naming the UI's bars, navigator, views and panels, and each value
 * equals its own constant name.
 */
namespace GALVENO.UI.Services.Prestress
{
	internal class ViewNames
	{
		/// <summary>
		/// Const values are copied into calling assemblies at build time, so changing one needs
		/// those callers rebuilt.
		/// </summary>
		public const string MainToolBar = "MainToolBar";
		public const string MainStatusBar = "MainStatusBar";
		public const string MainNavigator = "MainNavigator";
		public const string View2D = "View2D";
		public const string View3D = "View3D";

		public const string ProtocolSetting = "ProtocolSetting";
		public const string ProtocolView = "ProtocolView";
		public const string BeamDefinition = "BeamDefinition";

		public const string DocPreview = "DocPreview";

		public const string TendonResult = "TendonResult";
		/// <summary>
		/// Marked obsolete, so any use of Tendons raises a compiler warning; TendonLayout and
		/// TendonResult sit beside it.
		/// </summary>
		[System.Obsolete]
		public const string Tendons = "Tendons";
		public const string TendonLayout = "TendonLayout";

		public const string BeamInternalForces = "BeamInternalForces";

		public const string EquivalentLoad = "EquivalentLoad";

		public const string InfoWindow = "InfoWindow";

		public const string ProjectData = "ProjectData";
		public const string CheckPositions = "CheckPositions";
		public const string LoadBalancing = "LoadBalancing";
		public const string PluginMainView = "PluginMainView";
		public const string PluginDataView = "PluginDataView";
		public const string StressCalculation = "StressCalculation";
	}
}
