namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// A constraint's normalized value, under the name the constraint reader
	/// (<see cref="ResultConstraintReader"/>) creates it by: the same result as <see cref="ResultConstraintNormalized"/>.
	/// </summary>
	public class ResultNormalizedValueConstraint : ResultConstraintNormalized
	{
		public ResultNormalizedValueConstraint(int constraintId, int index) : base(constraintId, index)
		{
		}
	}
}
