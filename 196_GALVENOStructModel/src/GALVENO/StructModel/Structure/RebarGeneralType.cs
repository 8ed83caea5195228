namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// What a general bar of the open model turns into: a single bar, a stirrup, or not set (then the
	/// bar's direction in its parent's local system decides).
	/// </summary>
	public enum RebarGeneralType
	{
		/// <summary>Not set.</summary>
		zeroType,

		/// <summary>A single longitudinal bar.</summary>
		isdRebarSingle,

		/// <summary>A stirrup.</summary>
		isdRebarStirrup,
	}
}
