using CI.Exceptions;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Base class for all group result types.
	/// </summary>
	public abstract class ResultGroup
	{
		/// <summary>
		/// Holds the id the result was read for; the group reader passes the widthId lookup key
		/// here.
		/// </summary>
		private int groupId;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="groupId"> An identifier of the result group.</param>
		protected ResultGroup(int groupId)
		{
			GroupId = groupId;
		}

		/// <summary>
		/// An identifier of the result group.
		/// </summary>
		public int GroupId
		{
			get { return groupId; }
			protected set { groupId = value; }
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
		/// <returns> A value of the group at the specified index.</returns>
		public abstract float GetValue(int inx);

		/// <summary>
		/// Sets a value at the specified index.
		/// </summary>
		/// <param name="inx"> The index.</param>
		/// <param name="value"> The value.</param>
		public abstract void SetValue(int inx, float value);

		/// <summary>
		/// Gets the number of results within the group.
		/// </summary>
		/// <returns> The number of results in the group.</returns>
		protected abstract int ValuesCount();

		/// <summary>
		/// Check whether the number of values is equal to the number of values in the group.
		/// </summary>
		/// <param name="values"> The values.</param>
		protected void CheckValuesCount(float[] values)
		{
			if (values == null)
			{
				throw new BaseException(Messages.INVALID_GROUP_VALUES);
			}
			// Subclasses call this before reading values[0], so a null or wrongly sized array
			// throws BaseException instead of an index error.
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
			// Valid indexes run from 0 to ValuesCount() - 1; negative or larger indexes throw
			// BaseException.
			if (inx < 0 || inx >= ValuesCount())
			{
				throw new BaseException(Messages.INDEX_IS_OUT_OF_RANGE);
			}
		}
	}
}
