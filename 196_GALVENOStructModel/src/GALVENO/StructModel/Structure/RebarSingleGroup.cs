using System;
using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A group of single bars of a reinforced section.
	/// </summary>
	[Serializable]
	public class RebarSingleGroup : ElementBase, IRebarSingleGroup
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RebarSingleGroup"/> class.
		/// </summary>
		/// <param name="reinforcedSection">The reinforced section the bars are in.</param>
		public RebarSingleGroup(IDesignMemberReinforcedSection reinforcedSection)
		{
			this.ReinforcedSection = reinforcedSection;
		}

		/// <inheritdoc/>
		public IList<IRebarSingle> Rebars { get; private set; } = new List<IRebarSingle>();

		/// <inheritdoc/>
		public IDesignMemberReinforcedSection ReinforcedSection { get; set; }

		/// <inheritdoc/>
		public void AddRebarSingle(IRebarSingle rebar)
		{
			this.Rebars.Add(rebar);
		}

		public IList<IRebarSingleGroupPattern> ExistingPartsPattern { get; set; } = new List<IRebarSingleGroupPattern>();

		/// <summary>A copy that keeps its own lists of bars and of parts, so an edit of the copy leaves this group as it was.</summary>
		public override object GetShallowCopy()
		{
			var copy = (RebarSingleGroup)base.GetShallowCopy();
			copy.Rebars = new List<IRebarSingle>(this.Rebars);
			copy.ExistingPartsPattern = new List<IRebarSingleGroupPattern>(this.ExistingPartsPattern);
			return copy;
		}

		public void AddPattern(IRebarSingleGroupPattern pattern)
		{
			this.ExistingPartsPattern.Add(pattern);
			this.Modify();
		}

		public void UpdatePattern(IRebarSingleGroupPattern pattern)
		{
			int index = this.IndexOfPattern(pattern);
			if (index >= 0)
			{
				this.ExistingPartsPattern[index] = pattern;
				this.Modify();
			}
		}

		public void RemovePattern(IRebarSingleGroupPattern pattern)
		{
			int index = this.IndexOfPattern(pattern);
			if (index >= 0)
			{
				this.ExistingPartsPattern.RemoveAt(index);
				this.Modify();
			}
		}

		private int IndexOfPattern(IRebarSingleGroupPattern pattern)
		{
			for (int i = 0; i < this.ExistingPartsPattern.Count; i++)
			{
				if (this.ExistingPartsPattern[i].Id == pattern.Id)
				{
					return i;
				}
			}

			return -1;
		}
	}
}
