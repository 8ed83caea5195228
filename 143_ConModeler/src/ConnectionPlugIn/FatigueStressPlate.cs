using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>The node stresses of one plate, by node id.</summary>
	public class FatigueStressPlate
	{
		public IDictionary<int, FatigueStress> FatigueStressNode { get; } = new Dictionary<int, FatigueStress>();
	}
}
