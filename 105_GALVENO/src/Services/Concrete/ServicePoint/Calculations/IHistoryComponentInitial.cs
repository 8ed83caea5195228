using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// The initial state of a staged section's components at a time: each component's initial
	/// state by the component's id and the time it holds for.
	/// </summary>
	public interface IHistoryComponentInitial
	{
		/// <summary>Gets the time (days) the initial state holds for.</summary>
		double Time { get; }

		/// <summary>Gets the initial state of each component by its id and time.</summary>
		IDictionary<KeyHCI, IComponentInitial> History { get; }
	}
}
