namespace GALVENO.Results
{
	/// <summary>
	/// The result files' extensions by kind of calculation, read from the part's string resources. The
	/// .resx file is not in the tree, so each extension is its resource key.
	/// </summary>
	public static class StringsResult
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::PrideZa.Translation.KeyResourceManager("GALVENO.Results.StringsResult", typeof(StringsResult).Assembly);
				}
				return resourceMan;
			}
		}

		public static string ext_Type101_102_111_NX1 => ResourceManager.GetString(nameof(ext_Type101_102_111_NX1));

		public static string ext_Type112_NX1 => ResourceManager.GetString(nameof(ext_Type112_NX1));

		public static string ext_Type113_NX1 => ResourceManager.GetString(nameof(ext_Type113_NX1));

		public static string ext_Type116_NX1 => ResourceManager.GetString(nameof(ext_Type116_NX1));

		public static string ext_Type117_NX1 => ResourceManager.GetString(nameof(ext_Type117_NX1));

		public static string ext_Type117_DX1 => ResourceManager.GetString(nameof(ext_Type117_DX1));

		public static string ext_Type117_NL1 => ResourceManager.GetString(nameof(ext_Type117_NL1));
	}
}
