using CI.Exceptions;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Base class for all constraint result types.
	/// </summary>
	public abstract class ResultConstraint
	{
	    /// <summary>
	    /// Position of this constraint inside the run of values stored for one id.
	    /// </summary>
	    private readonly int index;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="constraintId"> An identifier of the result constraint.</param>
		/// <param name="index"> The constraint index.</param>
		protected ResultConstraint(int constraintId, int index)
		{
			ConstraintId = constraintId;
			this.index = index;
		}

		/// <summary>
		/// An identifier of the result constraint.
		/// </summary>
		public int ConstraintId { get; protected set; }

		/// <summary>
		/// The constraint index.
		/// </summary>
		public int Index
		{
			get { return index; }
		}

		/// <summary>
		/// Sets the result values.
		/// </summary>
		/// <param name="values"> The result values.</param>
		public abstract void SetValues(float[] values);

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="inx"> The index.</param>
		/// <returns> A value of the constraint at the specified index.</returns>
		public abstract float GetValue(int inx);

		/// <summary>
		/// Sets a value at the specified index.
		/// </summary>
		/// <param name="inx"> The index.</param>
		/// <param name="value"> The value.</param>
		public abstract void SetValue(int inx, float value);

		/// <summary>
		/// Gets the number of results within the constraint.
		/// </summary>
		/// <returns> The number of results in the constraint.</returns>
		protected abstract int ValuesCount();

		/// <summary>
		/// Check whether the number of values is equal to the number of values in the constraint.
		/// </summary>
		/// <param name="values"> The values.</param>
		protected void CheckValuesCount(float[] values)
		{
			if (values == null)
			{
				throw new BaseException(Messages.INVALID_GROUP_VALUES);
			}
			// The array must match the subclass count exactly; a longer or shorter array is
			// rejected, as is null.
			if (values.Length != ValuesCount())
			{
				throw new BaseException(Messages.INVALID_GROUP_VALUES);
			}
		}

		/// <summary>
		/// Check whether the index is inside the range.
		/// </summary>
		/// <param name="inx"> The index.</param>
		protected void CheckIndexRange(int inx)
		{
			// Valid indexes run from 0 to ValuesCount() - 1; for a count of 1 only index 0 passes.
			if (inx < 0 || inx >= ValuesCount())
			{
				throw new BaseException(Messages.INDEX_IS_OUT_OF_RANGE);
			}
		}
	}
}
