namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A check member laid over 2D members (walls, plates): the check points of a 2D element are
	/// such members, and the steel checks pass them by.
	/// </summary>
	public interface ICheckMember2D : ICheckMember
	{
	}
}
