namespace GALVENO.Services.CheckResults
{
	using System;

	using Perst;

	/// <summary>
	/// Multidimensional comparator of check result keys
	/// </summary>
	internal class CheckResult1DKeyComparator : MultidimensionalComparator<CheckResult1DKey>
	{
		/// <summary>
		/// One dimension comparison engine
		/// </summary>
		/// <param name="m1">First key member</param>
		/// <param name="m2">Next key member</param>
		/// <param name="component">Component interested</param>
		/// <returns>Equal when the components match, otherwise Less</returns>
		public override CompareResult Compare(CheckResult1DKey m1, CheckResult1DKey m2, int component)
		{
			// Components 0, 1 and 2 are member, check type and loading, matching
			// NumberOfDimensions of 3.
			switch (component)
			{
				case 0:
					// Only equality is reported; unequal values always come back as Less, never
					// Greater.
					if (m1.MemberKey == m2.MemberKey)
						return CompareResult.Equal;
					else
						return CompareResult.Less;

				case 1:
					if (m1.CheckType == m2.CheckType)
						return CompareResult.Equal;
					else
						return CompareResult.Less;

				case 2:
					if (m1.LoadingKey == m2.LoadingKey)
						return CompareResult.Equal;
					else
						return CompareResult.Less;

				default:
					// Any component outside 0 to 2 is rejected.
					throw new ArgumentException();
			}
		}

		public override int NumberOfDimensions
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// Creates a key holding only the selected component
		/// </summary>
		/// <param name="src">Source key</param>
		/// <param name="component">Component to copy</param>
		/// <returns>New key</returns>
		public override CheckResult1DKey CloneField(CheckResult1DKey src, int component)
		{
			switch (component)
			{
				case 0:
					// The other two fields are set to 0 and Guid.Empty in each clone.
					return new CheckResult1DKey(src.MemberKey, 0, Guid.Empty);

				case 1:
					return new CheckResult1DKey(0, 0, src.CheckType);

				case 2:
					return new CheckResult1DKey(0, src.LoadingKey, Guid.Empty);
			}
			// Reached for any component outside 0 to 2.
			throw new ArgumentException();
		}
	}
}
