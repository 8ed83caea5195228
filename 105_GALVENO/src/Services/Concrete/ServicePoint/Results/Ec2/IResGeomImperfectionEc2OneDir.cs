using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The geometric imperfection of a column in one direction (EN 1992-1-1 5.2): the inclination
	/// and the first order moments and eccentricities with it.
	/// </summary>
	public interface IResGeomImperfectionEc2OneDir : IResultCheckBase
	{
		/// <summary>Gets the length of the column.</summary>
		double Length { get; }

		/// <summary>Gets the effective length (l0).</summary>
		double L0 { get; }

		/// <summary>Gets the inclination of the imperfection (θi).</summary>
		double Thetai { get; }

		/// <summary>Gets the reduction factor for the number of members (αm).</summary>
		double AlphaM { get; }

		/// <summary>Gets the reduction factor for the length (αh).</summary>
		double AlphaH { get; }

		/// <summary>Gets the design axial force.</summary>
		double Ned { get; }

		/// <summary>Gets the first order moment of the load.</summary>
		double Med1 { get; }

		/// <summary>Gets the moment of the imperfection.</summary>
		double Mi { get; }

		/// <summary>Gets the first order moment with the imperfection.</summary>
		double M0ed { get; }

		/// <summary>Gets the first order eccentricity of the load.</summary>
		double Ecc11 { get; }

		/// <summary>Gets the eccentricity of the imperfection.</summary>
		double Ecci { get; }

		/// <summary>Gets the first order eccentricity with the imperfection.</summary>
		double EccTot1i { get; }
	}
}
