using System.Collections.Generic;
using System.Linq;
using CI.Common;
using GALVENO.Analysis;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The loads of a two-way slab section.
	/// </summary>
	public class InputLoadsSlab
	{
		/// <summary>Gets the slab's input loads, one a combination and load type.</summary>
		public List<InputLoadSlab> Loads { get; } = new List<InputLoadSlab>();

		/// <summary>Gets or sets whether the fundamental combination is checked.</summary>
		public bool UseFundamental { get; set; }

		/// <summary>Gets or sets whether the accidental combination is checked.</summary>
		public bool UseAccidental { get; set; }

		/// <summary>The slab's internal forces of the combination and load type, or null where it has none.</summary>
		public IInternalForceMember2D GetInternalForces(CombinationType combinationType, LoadType loadType)
		{
			return this.Loads.FirstOrDefault(l => l.CombiType == combinationType && l.LoadType == loadType)?.LoadImpulse as IInternalForceMember2D;
		}
	}
}
