namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// A one-combination result of a check that analyses the section's state (cracked or not).
	/// </summary>
	public interface IResOneCombiExtended : IResOneCombiBase
	{
		/// <summary>Gets whether the section is cracked under the combination.</summary>
		bool CrackedCrossSection { get; }

		/// <summary>Gets the results in the section's points under the combination (null when not worked out).</summary>
		IExtremeResultsOnCSS Extremes { get; }

		/// <summary>Gets the plane of strain under the combination (that of Extremes; null when not worked out).</summary>
		CI.Common.PlaneDeformation Deformation { get; }
	}
}
