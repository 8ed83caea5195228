namespace PrideZa.Translations
{
	/// <summary>
	/// The checkbot's string table of the 3D scene's hints. Its texts are not in the tree: an entry gives its key.
	/// </summary>
	public static class Assets
	{
		public static string SelectItemDescription => "SelectItemDescription";

		public static string SelectNodeDescription => "SelectNodeDescription";
	}
}
