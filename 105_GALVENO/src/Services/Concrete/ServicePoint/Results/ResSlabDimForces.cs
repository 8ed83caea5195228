namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The dimensioning forces of a two-way slab section: one <see cref="ResSlabDimForcesOneCombi"/> per combination.
	/// </summary>
	public class ResSlabDimForces : ResListChecks
	{
	}
}
