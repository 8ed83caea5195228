using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The slenderness of a column in one direction (EN 1992-1-1 5.8.3): its slenderness against
	/// the limit and the values the limit is worked out from.
	/// </summary>
	public interface IResSlendernessEc2 : IResultCheckBase
	{
		/// <summary>Gets the radius of gyration (i).</summary>
		double Rg { get; }

		/// <summary>Gets the factor A of the limit slenderness.</summary>
		double A { get; }

		/// <summary>Gets the factor B of the limit slenderness.</summary>
		double B { get; }

		/// <summary>Gets the factor C of the limit slenderness.</summary>
		double C { get; }

		/// <summary>Gets the relative normal force (n).</summary>
		double RelNormalForce { get; }

		/// <summary>Gets the slenderness (λ).</summary>
		double Lambda { get; }

		/// <summary>Gets the limit slenderness (λlim).</summary>
		double LambdaLim { get; }

		/// <summary>Gets the outcome of the check λ ≤ λlim.</summary>
		CheckResult CheckBuckling { get; }

		/// <summary>Gets the effective creep ratio (φef).</summary>
		double PhiEf { get; }

		/// <summary>Gets the moment ratio (rm).</summary>
		double Rm { get; }

		/// <summary>Gets the first order end moment of the smaller magnitude.</summary>
		double M01 { get; }

		/// <summary>Gets the first order end moment of the larger magnitude.</summary>
		double M02 { get; }
	}
}
