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

		/// <summary>The point the extreme's forces are given at; the views move them to the section's origin from it.</summary>
		public System.Windows.Point ReferencePoint { get; set; }

		/// <summary>The one load of each combination (a combination row of the extreme's loads).</summary>
		public InputLoad ULSLoad => this.GetLoad(CombinationType.Fundamental);
		public InputLoad AccidentalLoad => this.GetLoad(CombinationType.Accidental);
		public InputLoad FatigueLoad => this.GetLoad(CombinationType.Fatigue);
		public InputLoad FatigueCyclicLoad => this.GetLoad(CombinationType.FatigueCyclic);
		public InputLoad CharacteristicLoad => this.GetLoad(CombinationType.Characteristic);
		public InputLoad FrequentLoad => this.GetLoad(CombinationType.Frequent);
		public InputLoad QuasiPermanentLoad => this.GetLoad(CombinationType.QuasiPermanent);
		public InputLoad FireResistanceLoad => this.GetLoad(CombinationType.FireResistance);

		/// <summary>Gets the combination's load, made with zero forces at 28 days and kept in <see cref="Loads"/> when first asked for, as <see cref="InputLoads"/> does.</summary>
		private InputLoad GetLoad(CombinationType combiType)
		{
			InputLoad load = this.Loads.Find(l => l.CombiType == combiType && l.LoadType == LoadType.None);
			if (load == null)
			{
				load = InputLoad.CreateInputLoad(LoadType.None, combiType, 2419200.0);
				this.Loads.Add(load);
			}

			return load;
		}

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
