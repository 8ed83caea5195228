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
	}
}
