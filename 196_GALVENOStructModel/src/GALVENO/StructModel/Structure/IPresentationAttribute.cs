namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// How a member's element or a checked section is presented: the rotation (radians) of its
	/// cross-section in the drawing of its local coordinate system.
	/// </summary>
	public interface IPresentationAttribute
	{
		double CssRotation { get; set; }
	}
}
