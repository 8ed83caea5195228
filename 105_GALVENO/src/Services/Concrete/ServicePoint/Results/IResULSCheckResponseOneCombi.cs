namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The response of a section to the ultimate forces of one combination.
	/// </summary>
	public interface IResULSCheckResponseOneCombi : IResOneCombiBase
	{
		/// <summary>Gets the plane of strain found for the combination.</summary>
		CI.Common.PlaneDeformation PlaneDeformation { get; }
	}
}
