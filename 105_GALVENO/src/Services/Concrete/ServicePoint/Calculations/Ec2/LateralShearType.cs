namespace GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2
{
	/// <summary>
	/// Whether the flange of a section checked for shear between web and flange is compressed or
	/// in tension.
	/// </summary>
	public enum LateralShearType
	{
		None,
		Compressed,
		Tensioned,
	}
}
