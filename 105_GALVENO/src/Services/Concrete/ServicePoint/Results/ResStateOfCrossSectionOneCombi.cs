namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The state of a section (cracked or not) in one combination: one of the combination results
	/// of <see cref="ResStateOfCrossSection"/>, with the plane of strain of its initial state.
	/// </summary>
	public class ResStateOfCrossSectionOneCombi : ResOneCombiExtended
	{
	}
}
