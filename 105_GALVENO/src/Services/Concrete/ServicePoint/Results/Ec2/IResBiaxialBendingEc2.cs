using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The biaxial bending of a column (EN 1992-1-1 5.8.9): the conditions under which each
	/// direction may be checked apart, and the design moments and eccentricities of both
	/// directions.
	/// </summary>
	public interface IResBiaxialBendingEc2 : IResultCheckBase
	{
		/// <summary>Gets the ratio of the slenderness of the first direction to the second's.</summary>
		double LambdayLambadz { get; }

		/// <summary>Gets the ratio of the slenderness of the second direction to the first's.</summary>
		double LambdazLambady { get; }

		/// <summary>Gets the ratio of the relative eccentricities (ey/heq) / (ez/beq).</summary>
		double EyHEzB { get; }

		/// <summary>Gets the ratio of the relative eccentricities (ez/beq) / (ey/heq).</summary>
		double EzBEyH { get; }

		/// <summary>Gets the outcome of the conditions (5.38a, 5.38b): satisfied means no biaxial check is needed.</summary>
		CheckResult CheckBiaxialBending { get; }

		/// <summary>Gets the design axial force.</summary>
		double Ned { get; }

		/// <summary>Gets the design moment about y.</summary>
		double Medy { get; }

		/// <summary>Gets the design moment about z.</summary>
		double Medz { get; }

		/// <summary>Gets the first order moment of the load about y.</summary>
		double Med1y { get; }

		/// <summary>Gets the first order moment of the load about z.</summary>
		double Med1z { get; }

		/// <summary>Gets the first order moment with the imperfection about y.</summary>
		double M0edy { get; }

		/// <summary>Gets the first order moment with the imperfection about z.</summary>
		double M0edz { get; }

		/// <summary>Gets the second order moment about y.</summary>
		double M2y { get; }

		/// <summary>Gets the second order moment about z.</summary>
		double M2z { get; }

		/// <summary>Gets the first order eccentricity with the imperfection in y.</summary>
		double EccTot1iy { get; }

		/// <summary>Gets the first order eccentricity with the imperfection in z.</summary>
		double EccTot1iz { get; }

		/// <summary>Gets the second order eccentricity in y.</summary>
		double Ecc2y { get; }

		/// <summary>Gets the second order eccentricity in z.</summary>
		double Ecc2z { get; }

		/// <summary>Gets the total design eccentricity in y.</summary>
		double EccToty { get; }

		/// <summary>Gets the total design eccentricity in z.</summary>
		double EccTotz { get; }
	}
}
