using System;
using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A group of stirrups of a reinforced section.
	/// </summary>
	[Serializable]
	public class RebarStirrupGroup : ElementBase, IRebarStirrupGroup
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RebarStirrupGroup"/> class.
		/// </summary>
		/// <param name="stirrups">The stirrups of the group.</param>
		/// <param name="reinforcedSection">The reinforced section the stirrups are in.</param>
		public RebarStirrupGroup(IRebarStirrups stirrups, IDesignMemberReinforcedSection reinforcedSection)
		{
			this.Stirrups = stirrups;
			this.ReinforcedSection = reinforcedSection;
		}

		/// <inheritdoc/>
		public IRebarStirrups Stirrups { get; set; }

		/// <inheritdoc/>
		public IRebarStirrups RebarStirrups => this.Stirrups;

		/// <inheritdoc/>
		public IRebarStirrups RebarStirrupGroupPattern => this.Stirrups;

		/// <inheritdoc/>
		public IList<IRebarPatternBase> Rebars { get; private set; } = new List<IRebarPatternBase>();

		/// <inheritdoc/>
		public IList<IRebarPatternBase> RebarPatternBases => this.Rebars;

		/// <summary>Gets or sets the reinforced section the stirrups are in.</summary>
		public IDesignMemberReinforcedSection ReinforcedSection { get; set; }

		/// <summary>A copy that keeps its own list of parts, so an edit of the copy (CopyFrom) leaves this group as it was.</summary>
		public override object GetShallowCopy()
		{
			var copy = (RebarStirrupGroup)base.GetShallowCopy();
			copy.Rebars = new List<IRebarPatternBase>(this.Rebars);
			return copy;
		}

		public void CopyFrom(IRebarStirrupGroup source)
		{
			this.Name = source.Name;
			this.Stirrups = source.Stirrups;
			var rebars = new List<IRebarPatternBase>(source.Rebars);
			this.Rebars.Clear();
			foreach (IRebarPatternBase rebar in rebars)
			{
				this.Rebars.Add(rebar);
			}

			if (source is RebarStirrupGroup group)
			{
				this.ReinforcedSection = group.ReinforcedSection;
			}

			this.Modify();
		}
	}
}
