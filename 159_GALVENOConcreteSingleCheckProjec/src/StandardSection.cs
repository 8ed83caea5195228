namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// A section of a beam or column checked for the loads of its extremes.
	/// </summary>
	public class StandardSection : SectionBase, GALVENO.Services.Concrete.ServicePoint.IStandardSection
	{
	}
}
