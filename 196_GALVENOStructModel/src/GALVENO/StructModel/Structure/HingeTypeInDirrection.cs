namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// How a member's end hinge releases one direction: not at all, fully, not, or up to yielding.
	/// </summary>
	public enum HingeTypeInDirrection
	{
		None,
		Fixed_Yes,
		Fixed_No,
		Fixed_Yield,
	}
}
