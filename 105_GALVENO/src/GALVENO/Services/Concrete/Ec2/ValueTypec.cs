namespace GALVENO.Services.Concrete.Ec2
{
	/// <summary>
	/// How a column's factor c of the curvature distribution is given (EN 1992-1-1, 5.8.8.2).
	/// </summary>
	public enum ValueTypec
	{
		UserDefined,
		ConstantCurvatureDistribution,
		SinusoidalCurvatureDistribution,
	}
}
