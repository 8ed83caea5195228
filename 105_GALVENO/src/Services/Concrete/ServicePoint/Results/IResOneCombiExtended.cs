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

		/// <summary>Gets the results of the section's components in the total state (those of Extremes; null when not worked out).</summary>
		System.Collections.Generic.IList<GALVENO.Concrete.Results.IResultComponentBase> ResultTotal { get; }

		/// <summary>Gets the plane of strain of the section's initial state, before the combination (no strain where it has none).</summary>
		CI.Common.PlaneDeformation IniStrainPlane { get; }
	}
}
