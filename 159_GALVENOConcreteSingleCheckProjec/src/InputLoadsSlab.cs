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
		/// <summary>Gets the loads of the slab, one a combination.</summary>
		public List<InputLoadSlab> Loads { get; } = new List<InputLoadSlab>();

		/// <summary>Gets or sets whether the fundamental combination is checked.</summary>
		public bool UseFundamental { get; set; }

		/// <summary>Gets or sets whether the accidental combination is checked.</summary>
		public bool UseAccidental { get; set; }

		/// <summary>Gets or sets whether the fatigue combinations are checked.</summary>
		public bool UseFatigue { get; set; }

		/// <summary>Gets or sets whether the characteristic combination is checked.</summary>
		public bool UseCharacteristic { get; set; }

		/// <summary>Gets or sets whether the quasi-permanent combination is checked.</summary>
		public bool UseQuasiPermanent { get; set; }

		/// <summary>Gets or sets whether the frequent combination is checked.</summary>
		public bool UseFrequent { get; set; }

		/// <summary>Gets or sets whether the fire resistance combination is checked.</summary>
		public bool UseFireResistance { get; set; }

		/// <summary>The slab's internal forces of the combination and load type, or null where it has none.</summary>
		public IInternalForceMember2D GetInternalForces(CombinationType combinationType, LoadType loadType)
		{
			return this.Loads.FirstOrDefault(l => l.CombiType == combinationType && l.LoadType == loadType)?.LoadImpulse as IInternalForceMember2D;
		}
	}
}
