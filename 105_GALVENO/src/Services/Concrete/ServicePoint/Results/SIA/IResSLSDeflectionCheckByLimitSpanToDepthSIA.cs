using CI.Common;
using GALVENO.Analysis;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The deflection check of a member by its span to depth ratio: the ratio of the span to the
	/// effective depth (Lambda) against the limit that the reinforcement ratios, the structural
	/// system factor and the steel stress give (Lambdad). The protocol's deflection tables read
	/// these by name.
	/// </summary>
	public interface IResSLSDeflectionCheckByLimitSpanToDepthSIA : IResultCheckBase
	{
		/// <summary>Gets the kind of the combination the check was made for.</summary>
		CombinationType CombiType { get; }

		/// <summary>Gets the internal forces of the checked combination.</summary>
		InternalForce Fd { get; }

		/// <summary>Gets the clear span, the effective span and the effective depth.</summary>
		double L { get; }

		double Leff { get; }

		double D { get; }

		/// <summary>Gets the factor of the structural system.</summary>
		double K { get; }

		/// <summary>Gets the tension reinforcement ratio, the reference ratio and the compression reinforcement ratio.</summary>
		double Rot { get; }

		double Ro { get; }

		double Roc { get; }

		/// <summary>Gets the stress in the tension reinforcement.</summary>
		double Sigmas { get; }

		/// <summary>Gets the span to depth ratio and its limit.</summary>
		double Lambda { get; }

		double Lambdad { get; }
	}
}
