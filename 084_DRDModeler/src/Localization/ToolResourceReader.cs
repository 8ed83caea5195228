namespace DRDModeler.Localization
{
	/// <summary>
	/// The DRD tool's string table. Its texts are not in the tree, so each entry gives back its
	/// key, as a missing string table does.
	/// </summary>
	public static class ToolResourceReader
	{
		public static string AnchoragesLabel => nameof(AnchoragesLabel);

		public static string WeldedStudsLabel => nameof(WeldedStudsLabel);

		public static string SectionCutLabel => nameof(SectionCutLabel);

		public static string WstCheck => nameof(WstCheck);

		public static string WstLimit => nameof(WstLimit);

		public static string WltCheck => nameof(WltCheck);

		public static string WltLimit => nameof(WltLimit);

		public static string TotalDeflectionCheck => nameof(TotalDeflectionCheck);

		public static string TotalDeflectionLimit => nameof(TotalDeflectionLimit);

		public static string IncrementDeflectionCheck => nameof(IncrementDeflectionCheck);

		public static string IncrementDeflectionLimit => nameof(IncrementDeflectionLimit);

		public static string SectionResultStartX => nameof(SectionResultStartX);

		public static string SectionResultStartY => nameof(SectionResultStartY);

		public static string SectionResultVectorX => nameof(SectionResultVectorX);

		public static string SectionResultVectorY => nameof(SectionResultVectorY);
	}
}
