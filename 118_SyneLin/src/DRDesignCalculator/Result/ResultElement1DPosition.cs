using System;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Base structure for range of results
	/// </summary>
	public abstract class ResultElement1DPosition
	{
		/// <summary>
		/// Position and index are fixed at construction; only the result values held by subclasses
		/// can change.
		/// </summary>
		private readonly float position;

		private readonly int index;

		/// <summary>
		/// Gets the position.
		/// </summary>
		public float Position { get => position; }

		/// <summary>
		/// Gets the index.
		/// </summary>
		public int Index { get => index; }

		/// <summary>
		/// Sets the values.
		/// </summary>
		/// <param name="values">The values.</param>
		public abstract void SetValues(float[] values);

		/// <summary>
		/// Sets the values as <see cref="SetValues"/> does (the name the 1D element reader calls it by).
		/// </summary>
		public void SetFromArray(float[] values)
		{
			SetValues(values);
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="inx">The index</param>
		/// <returns>Result value with index <paramref name="inx"/></returns>
		public abstract float GetValue(int inx);

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="inx">The index.</param>
		/// <param name="value">The value.</param>
		public abstract void SetValue(int inx, float value);

		/// <summary>
		/// Gets the values count.
		/// </summary>
		/// <returns>Count of values at one position of 1D element</returns>
		protected abstract int ValuesCount();

		/// <summary>
		/// Initializes a new instance of the <see cref="ResultElement1DPosition"/> class.
		/// </summary>
		/// <param name="position">The position.</param>
		/// <param name="index">The index.</param>
		protected ResultElement1DPosition(float position, int index)
		{
			this.position = position;
			this.index = index;
		}

		/// <summary>
		/// Checks the count of values.
		/// </summary>
		/// <param name="values">The values.</param>
		/// <exception cref="System.ArgumentNullException">values array is null</exception>
		/// <exception cref="System.ArgumentException">Array does not have required number of items</exception>
		protected void CheckValuesCount(float[] values)
		{
			// Null is checked first so that a missing array gives ArgumentNullException rather
			// than failing on Length.
			if (values == null)
			{
				throw new ArgumentNullException(SR.ResultPointArray);
			}
			// The length must match exactly, so longer arrays are rejected too. For example, an
			// area result needs 2 items, and an array of 3 throws.
			if (values.Length != this.ValuesCount())
			{
				throw new ArgumentException(SR.ResultPointArray);
			}
		}

		/// <summary>
		/// Checks if value index is within range
		/// </summary>
		/// <param name="inx">The index value.</param>
		protected void CheckIndexRange(int inx)
		{
			// Valid indexes run from 0 to ValuesCount minus one, for example 0 to 5 for
			// deformations. Anything else throws ArgumentException.
			if (inx < 0 || inx >= this.ValuesCount())
			{
				throw new ArgumentException(SR.ArgumentOutOfRange);
			}
		}
	}
}
