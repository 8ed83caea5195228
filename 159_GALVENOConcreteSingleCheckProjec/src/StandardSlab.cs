namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// A section of a slab checked for the loads of its extremes.
	/// </summary>
	public class StandardSlab : SectionBase, GALVENO.Services.Concrete.ServicePoint.IStandardSlab
	{
	}
}
