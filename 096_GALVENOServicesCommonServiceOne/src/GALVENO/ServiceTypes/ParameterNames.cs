namespace GALVENO.ServiceTypes
{
	/// <summary>
	/// The names of the service's regions and of the views it adds to them. Each name is its own
	/// text, as the callers that name them as strings use them ("MainRegion", "DataRegion",
	/// "ProjectItemsPresenter", "SectionExtremePresenter", "MemberDataPresenter", ...): a region or a
	/// view is found only by that exact text.
	/// </summary>
	public static class ParameterNames
	{
		public const string MainRegion = "MainRegion";
		public const string DataRegion = "DataRegion";
		public const string PropertyRegion = "PropertyRegion";
		public const string ProjectItemsPresenter = "ProjectItemsPresenter";
		public const string MemberDataPresenter = "MemberDataPresenter";
		public const string BeamDataPresenter = "BeamDataPresenter";
		public const string ColumnDataPresenter = "ColumnDataPresenter";
		public const string SectionPresenter = "SectionPresenter";
		public const string SectionExtremePresenter = "SectionExtremePresenter";
		public const string LoadDataPresenter = "LoadDataPresenter";
		public const string TwoWaySlabLoadDataPresenter = "TwoWaySlabLoadDataPresenter";
		public const string TimeAxisDataPresenter = "TimeAxisDataPresenter";
		public const string ActionStagesDataPresenter = "ActionStagesDataPresenter";
		public const string CalculationSetupPresenter = "CalculationSetupPresenter";
		public const string ProtocolSettingPresenter = "ProtocolSettingPresenter";
		/// <summary>The internal forces command's parameter, which the loading reads as that text.</summary>
		public const string LoadInternalForces = "LoadInternalForces";
	}
}
