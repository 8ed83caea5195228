using System;

#pragma warning disable 1591

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Range result for area reinforcement.
	/// </summary>
	/// <seealso cref="SyneLin.DRDesignCalculator.Result.ResultElement1DPosition" />
	public class ResultAreaElement1DPosition : ResultElement1DPosition
	{
		/// <summary>
		/// The coordinate X
		/// </summary>
		private float x;

		/// <summary>
		/// The coordinate Y
		/// </summary>
		private float y;


		/// <summary>
		/// Initializes a new instance of the <see cref="ResultAreaElement1DPosition"/> class.
		/// </summary>
		/// <param name="position">The position.</param>
		/// <param name="index">The index.</param>
		public ResultAreaElement1DPosition(float position, int index)
			:base(position, index)
		{
		}

		/// <summary>
		/// Sets the values.
		/// </summary>
		/// <param name="values">The values.</param>
		public override void SetValues(float[] values)
		{
			// Throws unless the array has exactly two items, so both indexes below exist.
			CheckValuesCount(values);
			this.x = values[0];
			this.y = values[1];
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="inx">The index</param>
		/// <returns>Result value with index <paramref name="inx"/></returns>
		public override float GetValue(int inx)
		{
			// Throws for any index outside 0 to 1, so NaN is returned only if ValuesCount and
			// these cases stop matching.
			CheckIndexRange(inx);
			switch (inx)
			{
				case 0:
					return this.x;
				case 1:
					return this.y;
			}

			return float.NaN;
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="inx">The index.</param>
		/// <param name="value">The value.</param>
		public override void SetValue(int inx, float value)
		{
			// There is no range check here; an index other than 0 or 1 is ignored without error.
			switch (inx)
			{
				case 0:
					this.x = value;
					break;
				case 1:
					this.y = value;
					break;
			}
		}

		/// <summary>
		/// Gets the values count.
		/// </summary>
		/// <returns>Count of values at one position of 1D element</returns>
		protected override int ValuesCount()
		{
			// Drives both the array length check and the index range check.
			return 2;
		}
	}
}
