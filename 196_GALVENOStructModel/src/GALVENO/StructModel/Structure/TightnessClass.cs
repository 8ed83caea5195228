namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The tightness class of a member that retains a liquid (its classification of tightness), as
	/// the crack width summary of a section reads it: under the second generation of EN 1992-1-1
	/// (code type F) classes B and C are checked by the depth of the compression zone, not by the
	/// crack width. The member data of EN 1992-3 (Table 7.105) gives one of the tightness classes 0 to 3.
	/// </summary>
	public enum TightnessClass
	{
		B,
		C,

		// The tightness classes of EN 1992-3 7.3.1 (Table 7.105), as the member data gives them.
		ClassT0,
		ClassT1,
		ClassT2,
		ClassT3,
		/// <summary>No tightness class: the member's tightness is not checked (105's EC2 operations).</summary>
		TightnessNotCheck,
		/// <summary>The classes 105's ViewVisibilityButtonConverter names for its tightness button, with no built counterpart.</summary>
		EXC3,
		EXC4,
	}
}
