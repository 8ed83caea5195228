namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>
	/// The generation of EN 1992-1-1 that a concrete project is checked by: the code of 2004 (with
	/// its corrigenda and national annexes) or its final draft of the second generation.
	/// </summary>
	public enum EC2CodeType
	{
		/// <summary>EN 1992-1-1:2004.</summary>
		EN,

		/// <summary>The final draft of the second generation of EN 1992-1-1.</summary>
		F,

		// The other names under which the callers read the code of 2004.
		EN1992_1_1_2004_NA_2014 = EN,
		EN2004_1_1_2005 = EN,
	}
}
