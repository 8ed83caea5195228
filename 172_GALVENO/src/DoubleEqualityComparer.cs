using System.Collections.Generic;

namespace GALVENO
{
	/// <summary>
	/// Equality of doubles within a tolerance (Distinct, dictionaries), beside DoubleComparer's
	/// ordering. Tolerance is zero until it is set.
	/// </summary>
	public class DoubleEqualityComparer : IEqualityComparer<double>
	{
		public DoubleEqualityComparer()
		{
		}

		public DoubleEqualityComparer(double tolerance)
		{
			Tolerance = tolerance;
		}

		public double Tolerance { get; set; }

		public bool Equals(double x, double y)
		{
			return x.IsEqual(y, Tolerance);
		}

		/// <summary>
		/// Values within the tolerance of each other must share a hash, and the tolerance joins
		/// values across any bucket edge, so every value gets the same one.
		/// </summary>
		public int GetHashCode(double obj)
		{
			return 0;
		}
	}
}
