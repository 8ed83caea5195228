using System.Collections.Generic;
using System.Linq;
using GALVENO.Analysis;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The loads of a single-check section: one list of loads, each keyed by its combination and
	/// its kind, and which combinations are checked.
	/// </summary>
	public class InputLoads
	{
		public InputLoads()
			: this(new List<InputLoad>())
		{
		}

		private InputLoads(List<InputLoad> loads)
		{
			this.Loads = loads;
		}

		/// <summary>
		/// Initializes the loads over an extreme's setup: they are the setup's loads, and the
		/// combinations checked are the setup's checked limit states, so both read and edit the same.
		/// </summary>
		public InputLoads(SectionExtremeSetup setup)
			: this(setup.InputLoads)
		{
			this.setup = setup;
		}

		private readonly SectionExtremeSetup setup;
		private readonly HashSet<CombinationType> used = new HashSet<CombinationType>();

		/// <summary>Gets the loads of the section.</summary>
		public List<InputLoad> Loads { get; }

		/// <summary>Gets or sets whether the fundamental combination is checked.</summary>
		public bool UseFundamental
		{
			get => this.IsUsed(CombinationType.ULS);
			set => this.Use(CombinationType.ULS, value);
		}

		/// <summary>Gets or sets whether the accidental combination is checked.</summary>
		public bool UseAccidental
		{
			get => this.IsUsed(CombinationType.ULS_ACC);
			set => this.Use(CombinationType.ULS_ACC, value);
		}

		/// <summary>Gets or sets whether the fatigue combinations are checked.</summary>
		public bool UseFatigue
		{
			get => this.IsUsed(CombinationType.ULS_FATIGUE);
			set => this.Use(CombinationType.ULS_FATIGUE, value);
		}

		/// <summary>Gets or sets whether the characteristic combination is checked.</summary>
		public bool UseCharacteristic
		{
			get => this.IsUsed(CombinationType.SLS_CHARACTERISTICS);
			set => this.Use(CombinationType.SLS_CHARACTERISTICS, value);
		}

		/// <summary>Gets or sets whether the frequent combination is checked.</summary>
		public bool UseFrequent
		{
			get => this.IsUsed(CombinationType.SLS_FREQUENT);
			set => this.Use(CombinationType.SLS_FREQUENT, value);
		}

		/// <summary>Gets or sets whether the quasi-permanent combination is checked.</summary>
		public bool UseQuasiPermanent
		{
			get => this.IsUsed(CombinationType.SLS_QUASI_PERMANENT);
			set => this.Use(CombinationType.SLS_QUASI_PERMANENT, value);
		}

		/// <summary>Gets or sets whether the fire resistance combination is checked.</summary>
		public bool UseFireResistance
		{
			get => this.IsUsed(CombinationType.FIRE_RESISTANCE);
			set => this.Use(CombinationType.FIRE_RESISTANCE, value);
		}

		/// <summary>Gets or sets whether the ultimate permanent combination is checked.</summary>
		public bool UsePermanentULS
		{
			get => this.IsUsed(CombinationType.PermanentCombinationULS);
			set => this.Use(CombinationType.PermanentCombinationULS, value);
		}

		/// <summary>Gets or sets whether the serviceability permanent combination is checked.</summary>
		public bool UsePermanentSLS
		{
			get => this.IsUsed(CombinationType.PermanentCombinationSLS);
			set => this.Use(CombinationType.PermanentCombinationSLS, value);
		}

		/// <summary>
		/// Gets or sets whether the fundamental combination checks the limitation: over an extreme's
		/// setup, its crack limitation of the ULS combination.
		/// </summary>
		public CheckLimitation CheckLimitationFundamental
		{
			get => this.setup?.CrackLimitationLocationULS ?? this.checkLimitationFundamental;
			set
			{
				if (this.setup != null)
				{
					this.setup.CrackLimitationLocationULS = value;
				}
				else
				{
					this.checkLimitationFundamental = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the accidental combination checks the limitation: over an extreme's
		/// setup, its crack limitation of the accidental ULS combination.
		/// </summary>
		public CheckLimitation CheckLimitationAccidental
		{
			get => this.setup?.CrackLimitationLocationULSAcc ?? this.checkLimitationAccidental;
			set
			{
				if (this.setup != null)
				{
					this.setup.CrackLimitationLocationULSAcc = value;
				}
				else
				{
					this.checkLimitationAccidental = value;
				}
			}
		}

		private CheckLimitation checkLimitationFundamental;
		private CheckLimitation checkLimitationAccidental;

		public InputLoad FundamentalBegin => this.GetLoad(CombinationType.Fundamental, LoadType.Begin);
		public InputLoad FundamentalEnd => this.GetLoad(CombinationType.Fundamental, LoadType.End);
		public InputLoad AccidentalBegin => this.GetLoad(CombinationType.Accidental, LoadType.Begin);
		public InputLoad AccidentalEnd => this.GetLoad(CombinationType.Accidental, LoadType.End);
		public InputLoad FatigueBegin => this.GetLoad(CombinationType.Fatigue, LoadType.Begin);
		public InputLoad FatigueEnd => this.GetLoad(CombinationType.Fatigue, LoadType.End);
		public InputLoad FatigueCyclicBegin => this.GetLoad(CombinationType.FatigueCyclic, LoadType.Begin);
		public InputLoad FatigueCyclicEnd => this.GetLoad(CombinationType.FatigueCyclic, LoadType.End);
		public InputLoad FireResistanceBegin => this.GetLoad(CombinationType.FireResistance, LoadType.Begin);
		public InputLoad FireResistanceEnd => this.GetLoad(CombinationType.FireResistance, LoadType.End);

		/// <summary>The one load of each combination (a combination row of the section's loads).</summary>
		public InputLoad ULSLoad => this.GetLoad(CombinationType.Fundamental, LoadType.None);
		public InputLoad AccidentalLoad => this.GetLoad(CombinationType.Accidental, LoadType.None);
		public InputLoad FatigueLoad => this.GetLoad(CombinationType.Fatigue, LoadType.None);
		public InputLoad FatigueCyclicLoad => this.GetLoad(CombinationType.FatigueCyclic, LoadType.None);
		public InputLoad CharacteristicLoad => this.GetLoad(CombinationType.Characteristic, LoadType.None);
		public InputLoad FrequentLoad => this.GetLoad(CombinationType.Frequent, LoadType.None);
		public InputLoad QuasiPermanentLoad => this.GetLoad(CombinationType.QuasiPermanent, LoadType.None);
		public InputLoad FireResistanceLoad => this.GetLoad(CombinationType.FireResistance, LoadType.None);

		/// <summary>The permanent load of the ultimate permanent combination.</summary>
		public InputLoad PermanentULS => this.GetLoad(CombinationType.PermanentCombinationULS, LoadType.Permanent);

		/// <summary>The permanent load (support displacements) of the serviceability permanent combination.</summary>
		public InputLoad Permanent_Gkj => this.GetLoad(CombinationType.PermanentCombinationSLS, LoadType.PermanentSupportDisplacement);

		public InputLoad FundamentalImperfections => this.GetLoad(CombinationType.Fundamental, LoadType.Imperfection);
		public InputLoad FundamentalSecondOrderEffects => this.GetLoad(CombinationType.Fundamental, LoadType.SecondOrderEffect);
		public InputLoad AccidentalImperfections => this.GetLoad(CombinationType.Accidental, LoadType.Imperfection);
		public InputLoad AccidentalSecondOrderEffects => this.GetLoad(CombinationType.Accidental, LoadType.SecondOrderEffect);
		public InputLoad FatigueImperfections => this.GetLoad(CombinationType.Fatigue, LoadType.Imperfection);
		public InputLoad FatigueSecondOrderEffects => this.GetLoad(CombinationType.Fatigue, LoadType.SecondOrderEffect);
		public InputLoad FatigueCyclicImperfections => this.GetLoad(CombinationType.FatigueCyclic, LoadType.Imperfection);
		public InputLoad FatigueCyclicSecondOrderEffects => this.GetLoad(CombinationType.FatigueCyclic, LoadType.SecondOrderEffect);
		public InputLoad CharacteristicImperfections => this.GetLoad(CombinationType.Characteristic, LoadType.Imperfection);
		public InputLoad FrequentImperfections => this.GetLoad(CombinationType.Frequent, LoadType.Imperfection);
		public InputLoad QuasiPermanentImperfections => this.GetLoad(CombinationType.QuasiPermanent, LoadType.Imperfection);
		public InputLoad FireResistanceImperfections => this.GetLoad(CombinationType.FireResistance, LoadType.Imperfection);
		public InputLoad FireResistanceSecondOrderEffects => this.GetLoad(CombinationType.FireResistance, LoadType.SecondOrderEffect);

		private bool IsUsed(CombinationType limitState) => this.setup?.IsChecked(limitState) ?? this.used.Contains(limitState);

		private void Use(CombinationType limitState, bool check)
		{
			if (this.setup != null)
			{
				this.setup.SetCombination(limitState, check);
			}
			else if (check)
			{
				this.used.Add(limitState);
			}
			else
			{
				this.used.Remove(limitState);
			}
		}

		/// <summary>
		/// Gets the load of the given combination and kind. A section holds one such load, so the
		/// first one asked for is made with zero forces at 28 days (2419200 s, the time the new
		/// loads of a section are made at) and kept in <see cref="Loads"/>; the views edit it in place.
		/// </summary>
		public InputLoad GetLoad(CombinationType combiType, LoadType loadType)
		{
			InputLoad load = this.Loads.FirstOrDefault(l => l.CombiType == combiType && l.LoadType == loadType);
			if (load == null)
			{
				load = InputLoad.CreateInputLoad(loadType, combiType, 2419200.0);
				this.Loads.Add(load);
			}

			return load;
		}
	}
}
