using GALVENO.StructModel.Structure;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// A member that the single-check window makes for its sections, with the member data of the
	/// code attached as attributes; the window's module shows it in its CheckMemberControl.
	/// </summary>
	public class SimpleCheckMember : CheckMember
	{
	}
}
