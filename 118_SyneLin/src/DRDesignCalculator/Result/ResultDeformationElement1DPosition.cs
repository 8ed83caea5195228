using System;



namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Range result for deformations.
	/// </summary>
	/// <seealso cref="ResultElement1DPosition" />
	public class ResultDeformationElement1DPosition : ResultElement1DPosition
	{
		/// <summary>
		/// The coordinate X
		/// </summary>
		private float x;

		/// <summary>
		/// The coordinate y
		/// </summary>
		private float y;

		/// <summary>
		/// The vertical displacement
		/// </summary>
		private float dz;

		/// <summary>
		/// The rotation around X axis
		/// </summary>
		private float phix;

		/// <summary>
		/// The rotation around Y axis
		/// </summary>
		private float phiy;

		/// <summary>
		/// The rotation around Z axis
		/// </summary>
		private float phiz;

		/// <summary>
		/// Initializes a new instance of the <see cref="ResultDeformationElement1DPosition"/> class.
		/// </summary>
		/// <param name="position">The position.</param>
		/// <param name="index">The index.</param>
		public ResultDeformationElement1DPosition(float position, int index)
			:base(position, index)
		{
		}

		/// <summary>
		/// Sets the values.
		/// </summary>
		/// <param name="values">The values.</param>
		public override void SetValues(float[] values)
		{
			// Throws unless the array has exactly six items, in the order x, y, dz, phix, phiy,
			// phiz.
			CheckValuesCount(values);
			this.x = values[0];
			this.y = values[1];
			this.dz = values[2];
			this.phix = values[3];
			this.phiy = values[4];
			this.phiz = values[5];
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="inx">The index</param>
		/// <returns>Result value with index <paramref name="inx"/></returns>
		public override float GetValue(int inx)
		{
			// Throws for any index outside 0 to 5, so the default case is reached only if
			// ValuesCount and these cases stop matching.
			CheckIndexRange(inx);
			switch (inx)
			{
				case 0:
					return this.x;
				case 1:
					return this.y;
				case 2:
					return this.dz;
				case 3:
					return this.phix;
				case 4:
					return this.phiy;
				case 5:
					return this.phiz;
				default:
					return float.NaN;
			}
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="inx">The inx.</param>
		/// <param name="value">The value.</param>
		public override void SetValue(int inx, float value)
		{
			// There is no range check here; an index outside 0 to 5 is ignored without error and
			// nothing changes.
			switch (inx)
			{
				case 0:
					this.x = value;
					break;
				case 1:
					this.y = value;
					break;
				case 2:
					this.dz = value;
					break;
				case 3:
					this.phix = value;
					break;
				case 4:
					this.phiy = value;
					break;
				case 5:
					this.phiz = value;
					break;
			}
		}

		/// <summary>
		/// Gets the values count.
		/// </summary>
		/// <returns>Count of values at one position of 1D element</returns>
		protected override int ValuesCount()
		{
			// Must match the number of cases in GetValue and SetValue, since it drives both
			// checks.
			return 6;
		}
	}
}
