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
	}
}
