namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The load of one component of a section (a tendon, a bar): its initial forces.
	/// </summary>
	public class InputLoadInComponent : InputLoad
	{
	}
}
