using System;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Data of one 1D finite element of a bar (bond, bond limit, tension stiffening): the element
	/// and the values stored for it.
	/// </summary>
	public abstract class DataElement1D : ICloneable
	{
		private readonly IFemElement1D element1D;

		private float[] points;

		public IFemElement1D Element1D => element1D;

		public IFemElement1D Element => element1D;

		/// <summary>
		/// The stored values, in the order they were read.
		/// </summary>
		public float[] Points => points;

		public float this[int inx] => GetValue(inx);

		protected abstract int ValuesCount();

		protected DataElement1D(IFemElement1D element1D)
		{
			this.element1D = element1D;
			points = new float[ValuesCount()];
		}

		/// <summary>
		/// Takes a copy of the values, without an element.
		/// </summary>
		protected DataElement1D(float[] points)
		{
			CheckValuesCount(points);
			this.points = (float[])points.Clone();
		}

		public void SetValues(float[] values)
		{
			CheckValuesCount(values);
			points = (float[])values.Clone();
		}

		public void SetValue(int inx, float value)
		{
			CheckIndexRange(inx);
			points[inx] = value;
		}

		public float GetValue(int inx)
		{
			CheckIndexRange(inx);
			return points[inx];
		}

		public void SetZero()
		{
			Array.Clear(points, 0, points.Length);
		}

		public object Clone()
		{
			DataElement1D clone = MemberwiseClone() as DataElement1D;
			clone.points = (float[])points.Clone();
			return clone;
		}

		protected void CheckValuesCount(float[] values)
		{
			if (values == null)
			{
				throw new ArgumentNullException(nameof(values));
			}
			if (values.Length != ValuesCount())
			{
				throw new ArgumentOutOfRangeException(nameof(values));
			}
		}

		protected void CheckIndexRange(int inx)
		{
			if (inx < 0 || inx >= ValuesCount())
			{
				throw new ArgumentOutOfRangeException(nameof(inx));
			}
		}
	}
}
