namespace SyneLin.MprlModel
{
	/// <summary>
	/// The kind of an MPRL cross-section.
	/// </summary>
	public enum CssType
	{
		AnleGeneral,

		/// <summary>Every kind: a filter that lets all cross-section tables through.</summary>
		All,

		/// <summary>A hot-rolled section of the profile tables.</summary>
		Rolled,

		I,

		Pipe,

		// Values that files of another version name (CleatLibCmd): appended, so stored numbers keep theirs.
		AngleEqual
	}
}
