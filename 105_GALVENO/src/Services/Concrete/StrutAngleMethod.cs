namespace GALVENO.Services.Concrete
{
	/// <summary>
	/// Which strut angle the shear check aims for: the kinds its callers name.
	/// </summary>
	public enum StrutAngleMethod
	{
		Min,
		Max,
		MinAngle,
	}
}
