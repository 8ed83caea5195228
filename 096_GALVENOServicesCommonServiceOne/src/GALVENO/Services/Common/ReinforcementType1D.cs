using System;
using CI.DataModel;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// A type of reinforcement of a 1D member: its reinforced section and the cross-sections at
	/// the begin and end of the stretch that it reinforces.
	/// </summary>
	[Serializable]
	public class ReinforcementType1D : ElementBase, IReinforcementType1D
	{
		/// <inheritdoc/>
		public int ReinforcementCrossSectionId { get; set; } = -1;

		/// <inheritdoc/>
		public int ReinforcedSectionId
		{
			get => this.ReinforcementCrossSectionId;
			set => this.ReinforcementCrossSectionId = value;
		}

		/// <inheritdoc/>
		public int BeginCrossSectionId { get; set; }

		/// <inheritdoc/>
		public int EndCrossSectionId { get; set; }
	}
}
