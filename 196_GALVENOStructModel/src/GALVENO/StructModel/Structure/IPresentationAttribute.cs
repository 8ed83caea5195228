namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// How a member's section is drawn: the attribute that a member, element or checked section
	/// carries among its attributes.
	/// </summary>
	public interface IPresentationAttribute
	{
		/// <summary>Gets or sets the rotation of the drawn cross-section about the member's axis, in radians.</summary>
		double CssRotation { get; set; }
	}
}
