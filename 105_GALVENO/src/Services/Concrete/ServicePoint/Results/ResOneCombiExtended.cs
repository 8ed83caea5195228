namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// A one-combination result of a check that analyses the section's state (cracked or not).
	/// </summary>
	public class ResOneCombiExtended : ResOneCombiBase, IResOneCombiExtended
	{
		/// <inheritdoc/>
		public bool CrackedCrossSection { get; set; }

		/// <inheritdoc/>
		public IExtremeResultsOnCSS Extremes { get; set; }

		/// <inheritdoc/>
		public CI.Common.PlaneDeformation Deformation => Extremes?.PlaneDeformation;

		/// <summary>Gets the results of the section's components (those of the extremes).</summary>
		public System.Collections.Generic.IList<GALVENO.Concrete.Results.IResultComponentBase> ComponentResults => Extremes?.ComponentResults;

		/// <inheritdoc/>
		public System.Collections.Generic.IList<GALVENO.Concrete.Results.IResultComponentBase> ResultTotal => this.ComponentResults;

		/// <inheritdoc/>
		public CI.Common.PlaneDeformation IniStrainPlane { get; set; } = new CI.Common.PlaneDeformation();
	}
}
