using CI.Common;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	/// <summary>
	/// Internal forces of a 1D member taken as an extreme in a checked position.
	/// </summary>
	public interface IInternalForce1DExtreme
	{
		/// <summary>Gets the forces.</summary>
		InternalForce InternalForce { get; }

		/// <summary>Gets the first position of the force (-1 where it has none): the one the My and Ny extremes are taken in.</summary>
		double CodeValueOne { get; }

		/// <summary>Gets the second position of the force (-1 where it has none): the one the Mz and Nz extremes are taken in.</summary>
		double CodeValueTwo { get; }

		/// <summary>Gets the utilisation of the concrete at the section's top left corner.</summary>
		double MuTopLeftConcrete { get; }

		double MuTopRightConcrete { get; }

		double MuBottomLeftConcrete { get; }

		double MuBottomRightConcrete { get; }

		/// <summary>Gets the utilisation of the bars at the section's top left corner.</summary>
		double MuTopLeftRebar { get; }

		double MuTopRightRebar { get; }

		double MuBottomLeftRebar { get; }

		double MuBottomRightRebar { get; }
	}
}
