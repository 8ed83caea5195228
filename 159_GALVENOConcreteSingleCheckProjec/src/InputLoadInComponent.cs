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

		/// <summary>Gets the ids of the components as text, runs of following ids as ranges ("1-3, 5").</summary>
		public string ComponentsId => CI.Common.ParseHelper.UnParseID(this.ComponentId);
	}
}
