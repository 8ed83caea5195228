using System;

namespace GALVENO
{
	/// <summary>
	/// A sorted-list key: a position (num) with the item that stands there (dx). Keys whose positions lie within
	/// the tolerance of each other compare as equal, so one position holds one item.
	/// </summary>
	public class DoubleComparer<T> : IComparable<DoubleComparer<T>>
	{
		public double num;

		public T dx;

		public double tolerance;

		public DoubleComparer(double num, T dx, double tolerance)
		{
			this.num = num;
			this.dx = dx;
			this.tolerance = tolerance;
		}

		public int CompareTo(DoubleComparer<T> other)
		{
			return new DoubleComparer(tolerance).Compare(num, other.num);
		}
	}
}
