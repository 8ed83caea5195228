namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The tightness class of a member that retains a liquid (its classification of tightness), as
	/// the crack width summary of a section reads it: under the second generation of EN 1992-1-1
	/// (code type F) classes B and C are checked by the depth of the compression zone, not by the
	/// crack width.
	/// </summary>
	public enum TightnessClass
	{
		B,
		C,
	}
}
