using System;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Optimized area of recalculation volume
	/// </summary>
	public class ResultOptimizedGroup : ResultGroup
	{
        private float value;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="groupId"> An identifier of the group.</param>
		public ResultOptimizedGroup(int groupId)
			: base(groupId)
		{
		}

		/// <summary>
		/// Sets the result values.
		/// </summary>
		/// <param name="values"> The result values.</param>
		public override void SetValues(float[] values)
		{
			CheckValuesCount(values);
			this.value = values[0];
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="inx"> The index.</param>
		/// <returns> A value of group at the specified index.</returns>
		public override float GetValue(int inx)
		{
			CheckIndexRange(inx);
			// Only AREA_CX_CY maps to the stored area; any other index that passes the range check
			// yields NaN.
			switch ((OptimizedAreaFlag) inx)
            {
                case OptimizedAreaFlag.AREA_CX_CY:
                    return value;
                default:
					return float.NaN;
			}
		}

		/// <summary>
		/// Sets a value of at the specified index.
		/// </summary>
		/// <param name="inx"> The index.</param>
		/// <param name="value"> The value.</param>
		public override void SetValue(int inx, float value)
		{
			CheckIndexRange(inx);
			// Indexes other than AREA_CX_CY are ignored without error.
			switch ((OptimizedAreaFlag) inx)
			{
                case OptimizedAreaFlag.AREA_CX_CY:
					this.value = value;
					break;
			}
		}

		/// <summary>
		/// Gets the number of results within the group.
		/// </summary>
		/// <returns> The number of results in the group.</returns>
		protected override Int32 ValuesCount()
		{
			// Fixes both the length SetValues accepts and the index range accepted by GetValue and
			// SetValue.
			return 1;
		}
	}
}
