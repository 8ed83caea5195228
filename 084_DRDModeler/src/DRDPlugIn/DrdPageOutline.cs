namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The names under which DRDHeaderDataWr reports a change of its header's fields
	/// (ManageChange raises them as the changed property's name, so each is that property's name).
	/// </summary>
	internal static class DrdPageOutline
	{
		public const string DRD_HEADER_MODIF_NAME = "Name";
		public const string DRD_HEADER_MODIF_DESCRIPTION = "Description";
		public const string DRD_HEADER_MODIF_ISCALCULATED = "IsCalculated";
		public const string DRD_HEADER_MODIF_ISCALCULATED_DESIGN = "IsCalculatedDesign";
		public const string DRD_HEADER_MODIF_ISCALCULATED_TOPOLOGY = "IsCalculatedTopo";
		public const string DRD_HEADER_MODIF_ISCALCULATED_NONLIN_TOPOLOGY = "IsCalculatedNonlinTopo";
		public const string DRD_HEADER_MODIF_ISCALCULATED_AREA = "IsCalculatedArea";
		public const string DRD_HEADER_MODIF_NOT_APPLIED_ALL_LOAD = "NotAppliedAllLoad";
		public const string DRD_HEADER_MODIF_CHECKVALUE = "CheckValue";
		public const string DRD_HEADER_MODIF_LIMITCHECKVALUE = "LimitCheckValue";
		public const string DRD_HEADER_MODIF_WEIGHT = "Weight";
		public const string DRD_HEADER_MODIF_CHECKEVILIBRIUM = "CheckEquilibrium";
		public const string DRD_HEADER_MODIF_DESIGN_TYPE = "DetailType";
		public const string DRD_HEADER_MODIF_DESIGN_SUBCODE = "DesignSubcode";
	}
}
