namespace GALVENO.StructModel.Structure
{
	/// <summary>The shape of an opening in a member's web.</summary>
	public enum WebOpeningShape
	{
		Circle,
		Rectangle
	}
}
