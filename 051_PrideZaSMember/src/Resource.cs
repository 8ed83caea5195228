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
	}
}
