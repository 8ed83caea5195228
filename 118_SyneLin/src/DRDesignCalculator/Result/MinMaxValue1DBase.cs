using System;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Structure with values for MIN and MAX values
	/// </summary>
	[Serializable]
	public abstract class MinMaxValue1DBase
	{
		/// <summary>
		/// Flags enum tested bitwise below, so one value can be marked as minimum and maximum at
		/// the same time.
		/// </summary>
		private MinMax minmax;

		/// <summary>
		/// Not serialized, so after deserialization this is null while reinforcementId still holds
		/// the ID; SetReinforcement restores the reference.
		/// </summary>
		[NonSerialized]
		private IReinforcement2D reinforcement;

		private int reinforcementId;

		private ITendon2D tendon;

		private int tendonId;

		private double position;

		private double value;

		private int femElementId;

		private int sectionIndex;

		private int index;

		/// <summary>
		/// Initializes a new instance of the <see cref="MinMaxValue1DBase"/> with a reinforcement.
		/// </summary>
		/// <param name="reinforcement">The reinforcement.</param>
		/// <param name="minmax">The min max.</param>
		/// <param name="position">The position.</param>
		/// <param name="value">The value.</param>
		/// <param name="femElementId">The fem element id.</param>
		/// <param name="sectionIndex">The index of the reinforcement section.</param>
		/// <param name="index">The resulting value index.</param>
		protected MinMaxValue1DBase(IReinforcement2D reinforcement, MinMax minmax, double position, double value,
			int femElementId, int sectionIndex, int index)
		{
			this.reinforcement = reinforcement;
			// GetID is called on the argument, so a null reinforcement throws here.
			this.reinforcementId = this.reinforcement.GetID();
			this.minmax = minmax;
			this.position = position;
			this.value = value;
			this.femElementId = femElementId;
			this.sectionIndex = sectionIndex;
			this.index = index;
		}

		/// <summary>
		/// Initializes a new instance of the<see cref="MinMaxValue1DBase"/> with a tendon.
		/// </summary>
		/// <param name="tendon">The tendon.</param>
		/// <param name="minmax">The min max.</param>
		/// <param name="position">The position.</param>
		/// <param name="value">The value.</param>
		/// <param name="femElementId">The fem element id.</param>
		/// <param name="sectionIndex">The index of the reinforcement section.</param>
		/// <param name="index">The resulting value index.</param>
		protected MinMaxValue1DBase(ITendon2D tendon, MinMax minmax, double position, double value,
			int femElementId, int sectionIndex, int index)
		{
			this.tendon = tendon;
			// GetID is called on the argument, so a null tendon throws here.
			this.tendonId = this.tendon.GetID();
			this.minmax = minmax;
			this.position = position;
			this.value = value;
			this.femElementId = femElementId;
			this.sectionIndex = sectionIndex;
			this.index = index;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MinMaxValue1DBase"/> as copy of other
		/// </summary>
		/// <param name="obj">The object.</param>
		protected MinMaxValue1DBase(MinMaxValue1DBase obj)
		{
			// Only one of reinforcement or tendon is copied. When reinforcement is null, tendon
			// must be set, because its ID is read again below.
			if (obj.reinforcement != null)
			{
				this.reinforcement = obj.reinforcement;
				this.reinforcementId = obj.reinforcementId;
			}
			else
			{
				this.tendon = obj.tendon;
				// The ID is read from the tendon rather than copied from obj.tendonId.
				this.tendonId = obj.tendon.GetID();
			}

			this.minmax = obj.minmax;
			this.position = obj.position;
			this.value = obj.value;
			this.femElementId = obj.femElementId;
			this.sectionIndex = obj.sectionIndex;
			this.index = obj.index;
		}

		/// <summary>
		/// Get value about MIN (Minimum) flag
		/// </summary>
		public bool IsMinimum
		{
			// True whenever the Min bit is set, even if Max is set as well.
			get => (minmax & MinMax.Min) == MinMax.Min;
		}

		/// <summary>
		/// Get value about MAX (Maximum) flag
		/// </summary>
		public bool IsMaximum
		{
			get => (minmax & MinMax.Max) == MinMax.Max;
		}

		/// <summary>
		/// Get reference to Reinforcement
		/// </summary>
		public IReinforcement2D Reinforcement
		{
			get => reinforcement;
		}

		internal int ReinforcementId { get => reinforcementId; }

		/// <summary>
		/// Get reference to Tendon
		/// </summary>
		public ITendon2D Tendon
		{
			get => tendon;
		}

		internal int TendonId { get => tendonId; }

		/// <summary>
		/// Get position of result along 1D element
		/// </summary>
		public double Position
		{
			get => this.position;
		}

		/// <summary>
		/// Get value
		/// </summary>
		public double Value
		{
			get => this.value;
		}

		/// <summary>
		/// Get reference to FemElement ID
		/// </summary>
		public int FemElementId
		{
			get => this.femElementId;
		}

		/// <summary>
		/// Get Index of reinforcement section
		/// </summary>
		public int SectionIndex
		{
			get => sectionIndex;
		}

		/// <summary>
		/// Get resulting value index
		/// </summary>
		public int Index
		{
			get => this.index;
		}

		/// <summary>
		/// Replaces the whole flag set rather than adding to it.
		/// </summary>
		internal void SetMinMax(MinMax minmax)
		{
			this.minmax = minmax;
		}

		/// <summary>
		/// Only the reference changes; reinforcementId keeps the value set at construction.
		/// </summary>
		internal void SetReinforcement(IReinforcement2D r)
		{
			reinforcement = r;
		}

		/// <summary>
		/// Only the reference changes; tendonId keeps the value set at construction.
		/// </summary>
		internal void SetTendon(ITendon2D t)
		{
			tendon = t;
		}
	}
}
