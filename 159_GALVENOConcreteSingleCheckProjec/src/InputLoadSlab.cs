namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// One load of a two-way slab section: its membrane and bending forces.
	/// </summary>
	public class InputLoadSlab : InputLoad
	{
	}
}
