namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The dimensioning forces of a two-way slab: the decisive combination of each load situation, with the forces the slab is checked for.
	/// </summary>
	public class ResSlabDimForces : ResListChecks
	{
		/// <summary>Gets or sets the dimensioning forces for the ultimate limit state (null where the slab has no such combination).</summary>
		public ResSlabDimForcesOneCombi DimForcesUls { get; set; }

		/// <summary>Gets or sets the dimensioning forces for the accidental design situation (null where the slab has no such combination).</summary>
		public ResSlabDimForcesOneCombi DimForcesAccidental { get; set; }

		/// <summary>Gets or sets the dimensioning forces for fatigue (null where the slab has no such combination).</summary>
		public ResSlabDimForcesOneCombi DimForcesFatigue { get; set; }

		/// <summary>Gets or sets the dimensioning forces for cyclic fatigue (null where the slab has no such combination).</summary>
		public ResSlabDimForcesOneCombi DimForcesFatigueCyclic { get; set; }

		/// <summary>Gets or sets the dimensioning forces for the characteristic SLS combinations (null where the slab has no such combination).</summary>
		public ResSlabDimForcesOneCombi DimForcesSLSChar { get; set; }

		/// <summary>Gets or sets the dimensioning forces for the frequent SLS combinations (null where the slab has no such combination).</summary>
		public ResSlabDimForcesOneCombi DimForcesSLSFrequent { get; set; }

		/// <summary>Gets or sets the dimensioning forces for the quasi-permanent SLS combinations (null where the slab has no such combination).</summary>
		public ResSlabDimForcesOneCombi DimForcesSLSQP { get; set; }

		/// <summary>Gets or sets the dimensioning forces for fire resistance (null where the slab has no such combination).</summary>
		public ResSlabDimForcesOneCombi DimForcesFireResistance { get; set; }
	}
}
