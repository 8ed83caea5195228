using System;
using System.Collections.Generic;

namespace GALVENO
{
	/// <summary>
	/// Comparer for doubles with tolerance to solve compare issue of real numbers
	/// </summary>
	public class DoubleComparer : IComparer<double>
	{
		/// <summary>
		/// Leaves Tolerance at zero until it is set.
		/// </summary>
		public DoubleComparer()
		{

		}

		public DoubleComparer(double tolerance)
		{
			Tolerance = tolerance;
		}

		public double Tolerance { get; set; }

		public int Compare(double x, double y)
		{
			// Values within Tolerance compare as equal; otherwise the ordinary double ordering
			// applies.
			if (!x.IsEqual(y, Tolerance))
			{
				return x.CompareTo(y);
			}
			else
			{
				return 0;
			}
		}
	}
}
