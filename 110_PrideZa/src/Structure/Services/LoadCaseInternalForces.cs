using System.Collections.Generic;

namespace PrideZa.Structure.Services
{
	/// <summary>
	/// The integrated internal forces of the design members in one load case (ID is the load case's
	/// id).
	/// </summary>
	public class LoadCaseInternalForces
	{
		public int ID { get; set; }

		public IList<BeamInternalForces> BeamInternalForces { get; } = new List<BeamInternalForces>();
	}
}
