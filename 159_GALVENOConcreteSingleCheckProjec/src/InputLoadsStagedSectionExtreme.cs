using System.Collections.Generic;
using GALVENO.Analysis;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The loads of a staged section in one extreme: which ultimate combinations are checked, and
	/// whether each checks the stress limitation.
	/// </summary>
	public class InputLoadsStagedSectionExtreme
	{
		/// <summary>Gets the loads of the extreme.</summary>
		public List<InputLoad> Loads { get; } = new List<InputLoad>();

		/// <summary>Gets or sets whether the fundamental combination is checked.</summary>
		public bool UseFundamental { get; set; }

		/// <summary>Gets or sets whether the accidental combination is checked.</summary>
		public bool UseAccidental { get; set; }

		/// <summary>Gets or sets whether the fundamental combination checks the stress limitation.</summary>
		public CheckLimitation CheckLimitationFundamental { get; set; }

		/// <summary>Gets or sets whether the accidental combination checks the stress limitation.</summary>
		public CheckLimitation CheckLimitationAccidental { get; set; }

		/// <summary>Gets or sets whether the fatigue combinations are checked.</summary>
		public bool UseFatigue { get; set; }

		/// <summary>Gets or sets whether the characteristic combination is checked.</summary>
		public bool UseCharacteristic { get; set; }

		/// <summary>Gets or sets whether the frequent combination is checked.</summary>
		public bool UseFrequent { get; set; }

		/// <summary>Gets or sets whether the quasi-permanent combination is checked.</summary>
		public bool UseQuasiPermanent { get; set; }
	}
}
