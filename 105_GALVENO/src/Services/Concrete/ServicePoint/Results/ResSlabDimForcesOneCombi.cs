namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The dimensioning forces of a two-way slab in one combination.
	/// </summary>
	public class ResSlabDimForcesOneCombi : ResOneCombiBase
	{
	}
}
