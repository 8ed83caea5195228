namespace PrideZa.SMember
{
	/// <summary>
	/// Texts of the member app's views. The resource file that holds them is not in the tree: as
	/// any missing string table, each gives its key as text.
	/// </summary>
	internal static class Resource
	{
		public static string SMemberMaterialResults_PointValidMsg => nameof(SMemberMaterialResults_PointValidMsg);

		public static string SMemberMaterialResults_EpsSigmaChanged => nameof(SMemberMaterialResults_EpsSigmaChanged);

		public static string SMemberMaterialResults_PointValidateMsg => nameof(SMemberMaterialResults_PointValidateMsg);

		public static string SMemberMaterials_EpsMustBeBiggerMsg => nameof(SMemberMaterials_EpsMustBeBiggerMsg);

		public static string SMemberReport_Input => nameof(SMemberReport_Input);

		public static string SMemberReport_Materials => nameof(SMemberReport_Materials);

		public static string SMemberReport_MaterialResults => nameof(SMemberReport_MaterialResults);

		public static string SMemberReport_RebarsMain => nameof(SMemberReport_RebarsMain);

		public static string SMemberReport_Results => nameof(SMemberReport_Results);

		public static string SMemberReport_ResultsData => nameof(SMemberReport_ResultsData);

		public static string SMemberReport_ResultsInput => nameof(SMemberReport_ResultsInput);

		public static string SMemberReportChild_First => nameof(SMemberReportChild_First);

		public static string SMemberReportChild_Second => nameof(SMemberReportChild_Second);
	}
}
