using CI.Common;

namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// The initial state of one component of a section.
	/// </summary>
	public interface IComponentInitial
	{
		/// <summary>Gets the internal forces the component carries in its initial state.</summary>
		InternalForce CheckInternalForce { get; }
	}
}
