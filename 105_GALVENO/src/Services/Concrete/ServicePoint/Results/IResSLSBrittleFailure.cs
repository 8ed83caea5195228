using CI.Common;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The check of a prestressed section against brittle failure (EN 1992-2 6.1(109) and
	/// (110)): the section with its prestress reduced must still resist the cracking moment, or
	/// carry the minimum reinforcement area. The protocol's brittle failure tables read these by
	/// name.
	/// </summary>
	public interface IResSLSBrittleFailure : IResultCheckBase
	{
		/// <summary>Gets the design internal forces of the checked combination.</summary>
		InternalForce Fd { get; }

		/// <summary>Gets the internal forces at which the concrete cracks.</summary>
		InternalForce CrackingForces { get; }

		/// <summary>Gets the prestressing force as given, and the prestress area it comes from.</summary>
		InternalForce OriginalPrestressForce { get; }

		double OriginalPrestressArea { get; }

		/// <summary>Gets the prestressing force after the reduction, and the remaining prestress area.</summary>
		InternalForce ReducedPrestressForce { get; }

		double ReducedPrestressArea { get; }

		/// <summary>Gets the factor the prestress is reduced by.</summary>
		double PrestressReductionFactor { get; }

		/// <summary>Gets the internal forces with the reduced prestress, null where none were worked out.</summary>
		InternalForce ForcesWithReducedPrestress { get; }

		/// <summary>Gets the ultimate internal forces with the reduced prestress, null where none were worked out.</summary>
		InternalForce UltimiteForcesWithReducedPrestress { get; }

		/// <summary>Gets the tensile stress in the concrete and the mean tensile strength it is compared with.</summary>
		double SigmaCt { get; }

		double Fctm { get; }

		/// <summary>Gets the lever arm of the internal forces.</summary>
		double Z { get; }

		/// <summary>Gets the characteristic yield strength of the reinforcement.</summary>
		double Fyk { get; }

		/// <summary>Gets the reinforcement area given, required and the minimum area (EN 1992-2 (6.101a)).</summary>
		double Asinp { get; }

		double Asreq { get; }

		double Asmin { get; }
	}
}
