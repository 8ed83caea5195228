using System;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The effects worked out for a column (EN 1992-1-1 5.2, 5.8), as flags: a value holds every
	/// effect that was calculated.
	/// </summary>
	[Flags]
	public enum ColumnsCalculatedEffects
	{
		/// <summary>No effect is calculated.</summary>
		None = 0,

		/// <summary>The first order eccentricity.</summary>
		FirstOrderEcc = 1,

		/// <summary>The geometric imperfection.</summary>
		Imperfection = 2,

		/// <summary>The second order effects.</summary>
		SecondOrderEffect = 4,

		/// <summary>The first order eccentricity with the imperfection and the second order effects.</summary>
		FirstOrderEccIncludingImperfAndSoEffect = FirstOrderEcc | Imperfection | SecondOrderEffect,
	}
}
