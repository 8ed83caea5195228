namespace GALVENO.Services.Concrete.Ec2
{
	/// <summary>
	/// How a column's factor c0 of the first order moment distribution is given (EN 1992-1-1, 5.8.7.3).
	/// </summary>
	public enum ValueTypec0
	{
		UserDefined,
		ConstantDistributionMoment,
		ParabolicDistributionMoment,
		TriangularDistributionMoment,
	}
}
