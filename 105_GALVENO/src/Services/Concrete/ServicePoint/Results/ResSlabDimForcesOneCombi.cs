using System.Collections.Generic;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2.Check;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The dimensioning forces of a two-way slab in one combination, with the forces the slab is
	/// checked for in each direction.
	/// </summary>
	public class ResSlabDimForcesOneCombi : ResOneCombiBase
	{
		/// <summary>Gets the forces the slab is checked for, one item a direction.</summary>
		public IList<OneDirectionCheckForces> ForcesForCheck { get; } = new List<OneDirectionCheckForces>();
	}
}
