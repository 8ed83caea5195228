namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The loads of a two-way slab section.
	/// </summary>
	public class InputLoadsSlab
	{
	}
}
