namespace SyneLin.MprlModel
{
	/// <summary>
	/// The names of the library's groups of cross-section tables, as a search names the groups it leaves out.
	/// </summary>
	public static class MprlCssHeader
	{
		/// <summary>The group of timber sections (EN 1995).</summary>
		public const string CII_EN1995Types = nameof(CII_EN1995Types);

		/// <summary>The group of standard steel sections (EN 1993).</summary>
		public const string CII_Standard_EN1993Types = nameof(CII_Standard_EN1993Types);
	}
}
