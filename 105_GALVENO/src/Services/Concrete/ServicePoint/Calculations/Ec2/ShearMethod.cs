namespace GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2
{
	/// <summary>
	/// How a section's shear was checked: the resistance (or other check) that governs it, and for
	/// the resistance without shear reinforcement the state of the section it was found in.
	/// </summary>
	public enum ShearMethod
	{
		Both,
		VRdC,
		VRd,
		VRdTrans,
		VEdTr,
		Bond,
		VRdTransXz,
		VEdXZCant,
		Cracked,
		Uncracked,
		SlopePrestress,
		Plain,
	}
}
