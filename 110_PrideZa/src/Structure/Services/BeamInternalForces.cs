using System.Collections.Generic;
using CI.Common;

namespace PrideZa.Structure.Services
{
	/// <summary>
	/// The internal forces integrated along one design member (ID is the design member's id), at
	/// positions measured from the member's start.
	/// </summary>
	public class BeamInternalForces
	{
		public int ID { get; set; }

		public IList<InternalForcePosition> InternalForces { get; } = new List<InternalForcePosition>();
	}
}
