namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The reinforcement a section needs in one combination: the areas of the tension (As1) and
	/// compression (As2) reinforcement for its design forces.
	/// </summary>
	public class ResDesignReinforcementOneCombi : ResOneCombiBase
	{
		/// <summary>Gets or sets the area of the tension reinforcement.</summary>
		public double As1 { get; set; }

		/// <summary>Gets or sets the area of the compression reinforcement.</summary>
		public double As2 { get; set; }
	}
}
