using System.Collections.Generic;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The load of one component of a section (a tendon, a bar): its initial forces.
	/// </summary>
	public class InputLoadInComponent : InputLoad
	{
		/// <summary>Gets the ids of the components (tendons, bars) the load acts on.</summary>
		public List<int> ComponentId { get; } = new List<int>();
	}
}
