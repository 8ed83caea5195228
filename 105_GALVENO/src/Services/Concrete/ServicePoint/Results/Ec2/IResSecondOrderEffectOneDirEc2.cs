using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The second order effects of a column in one direction (EN 1992-1-1 5.8): the design moments
	/// and eccentricities, and the values of the nominal curvature.
	/// </summary>
	public interface IResSecondOrderEffectOneDirEc2 : IResultCheckBase
	{
		/// <summary>Gets the design axial force.</summary>
		double Ned { get; }

		/// <summary>Gets the design moment with the second order effects.</summary>
		double Med { get; }

		/// <summary>Gets the second order moment.</summary>
		double M2 { get; }

		/// <summary>Gets the first order eccentricity of the load.</summary>
		double Ecc11 { get; }

		/// <summary>Gets the eccentricity of the imperfection.</summary>
		double Ecci { get; }

		/// <summary>Gets the first order eccentricity with the imperfection.</summary>
		double EccTot1i { get; }

		/// <summary>Gets the second order eccentricity.</summary>
		double Ecc2 { get; }

		/// <summary>Gets the total design eccentricity.</summary>
		double EccTot { get; }

		/// <summary>Gets the area of the concrete.</summary>
		double Ac { get; }

		/// <summary>Gets the area of the reinforcement.</summary>
		double As { get; }

		/// <summary>Gets the mechanical reinforcement ratio (ω).</summary>
		double Omega { get; }

		/// <summary>Gets the final creep coefficient (φ).</summary>
		double PhiInf { get; }

		/// <summary>Gets the design yield strain of the reinforcement.</summary>
		double Epsyd { get; }

		/// <summary>Gets the factor k1 of the concrete strength.</summary>
		double K1 { get; }

		/// <summary>Gets the factor of the reinforcement contribution (Ks).</summary>
		double Ks { get; }

		/// <summary>Gets the effective design modulus of the concrete.</summary>
		double Ecdeff { get; }
	}
}
