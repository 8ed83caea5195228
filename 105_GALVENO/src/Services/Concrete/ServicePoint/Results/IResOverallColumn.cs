namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The slenderness of a column in the overall check, for each axis: the effective length, the
	/// slenderness ratio and the limit above which second order effects count (EN 1992-1-1 5.8.3).
	/// </summary>
	public interface IResOverallColumn
	{
		double L0Y { get; }

		double L0Z { get; }

		double LambdaY { get; }

		double LambdaZ { get; }

		double LambdaLimY { get; }

		double LambdaLimZ { get; }
	}
}
