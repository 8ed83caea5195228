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

		// The shapes that 143's ConProjectTools ORs into one filter when it looks for a section of
		// another code: bits of their own, so that a filter of several takes a table of any of them.
		IPE = 8,
		IPN = 16,
		Tubular_circle = 32,
		Rectangular = 64,
		Equal_leg_angle = 128,
		Channel = 256,
		// Values that files of another version name (CleatLibCmd): appended, so stored numbers keep theirs.
		AngleEqual = 512
	}
}
