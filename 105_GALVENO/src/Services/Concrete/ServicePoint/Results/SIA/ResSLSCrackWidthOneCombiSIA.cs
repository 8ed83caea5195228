namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The SIA crack width check of a section in one combination.
	/// </summary>
	public class ResSLSCrackWidthOneCombiSIA : ResOneCombiExtended, IResSLSCrackWidthOneCombiSIA
	{
		/// <summary>Gets or sets the values of the crack width formulas; null for an uncracked section.</summary>
		public CrackWidthDetailedSIA CrackWidthDetailedSIA { get; set; }

		/// <summary>Gets or sets the creep of the combination's time interval (null for a short term crack width).</summary>
		public IResCreepAndShrinkageOneTimeInterval CreepCoefficient { get; set; }

		/// <summary>Gets or sets the row of SIA 262 Table 16 the check is made for.</summary>
		public Table16_Aim Aim { get; set; }

		/// <summary>Gets or sets the greatest stress of the reinforcement under the combination.</summary>
		public double Sigmas_max { get; set; }

		/// <summary>Gets or sets the stress the reinforcement is limited to (SIA 262 4.4.2.3).</summary>
		public double LimitStress { get; set; }

		public CrackWidthRequirementsSIA RequirementsSIA { get; set; }

		public double? Distance { get; set; }
	}
}
