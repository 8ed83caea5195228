using System;
using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A design member with its reinforcement: its groups of single bars and of stirrups, each
	/// under its id.
	/// </summary>
	[Serializable]
	public class ReinforcedDesignMember : ElementBase, IReinforcedDesignMember
	{
		/// <inheritdoc/>
		public IDesignMember DesignMember { get; set; }

		/// <inheritdoc/>
		public IDictionary<int, IRebarSingleGroup> RebarSingleGroups { get; private set; } = new Dictionary<int, IRebarSingleGroup>();

		/// <inheritdoc/>
		public IDictionary<int, IRebarStirrupGroup> RebarStirrupGroups { get; private set; } = new Dictionary<int, IRebarStirrupGroup>();

		/// <inheritdoc/>
		public IList<IDesignMemberReinforcedSection> ReinforcedSections { get; private set; } = new List<IDesignMemberReinforcedSection>();

		/// <inheritdoc/>
		public IList<IDesignMemberReinforcedSection> GetReinforcedSections() => this.ReinforcedSections;

		/// <inheritdoc/>
		public IDesignMemberReinforcedSection GetDMeRS(int elementId)
		{
			foreach (IDesignMemberReinforcedSection section in this.ReinforcedSections)
			{
				if ((section as DesignMemberReinforcedSection)?.Element?.Id == elementId)
				{
					return section;
				}
			}

			return null;
		}

		/// <inheritdoc/>
		public IDesignMemberReinforcedSection AddSection(IElement1D element, IReinforcedSection section)
		{
			var memberSection = new DesignMemberReinforcedSection(this) { Element = element, ReinforcedSection = section };
			this.ReinforcedSections.Add(memberSection);
			this.Modify();
			return memberSection;
		}

		/// <summary>A copy that keeps its own group dictionaries and section list, so a change to the copy (an action's new state) leaves the stored member as it was.</summary>
		public override object GetShallowCopy()
		{
			var copy = (ReinforcedDesignMember)base.GetShallowCopy();
			copy.RebarSingleGroups = new Dictionary<int, IRebarSingleGroup>(this.RebarSingleGroups);
			copy.RebarStirrupGroups = new Dictionary<int, IRebarStirrupGroup>(this.RebarStirrupGroups);
			copy.ReinforcedSections = new List<IDesignMemberReinforcedSection>(this.ReinforcedSections);
			return copy;
		}

		/// <inheritdoc/>
		public override object Clone()
		{
			var copy = (ReinforcedDesignMember)this.GetShallowCopy();
			copy.ReinforcedSections = new List<IDesignMemberReinforcedSection>();
			foreach (IDesignMemberReinforcedSection section in this.ReinforcedSections)
			{
				copy.ReinforcedSections.Add(new DesignMemberReinforcedSection(copy) { Id = section.Id, Element = (section as DesignMemberReinforcedSection)?.Element, ReinforcedSection = section.ReinforcedSection });
			}

			// The groups are copied too: the reducers edit the clone's groups (their parts, a stirrup
			// group's CopyFrom), which must leave the stored member's groups as they were.
			foreach (KeyValuePair<int, IRebarSingleGroup> pair in this.RebarSingleGroups)
			{
				copy.RebarSingleGroups[pair.Key] = pair.Value is ICopyable group ? (IRebarSingleGroup)group.GetShallowCopy() : pair.Value;
			}

			foreach (KeyValuePair<int, IRebarStirrupGroup> pair in this.RebarStirrupGroups)
			{
				copy.RebarStirrupGroups[pair.Key] = pair.Value is ICopyable group ? (IRebarStirrupGroup)group.GetShallowCopy() : pair.Value;
			}

			return copy;
		}

		/// <inheritdoc/>
		public void AddRebarSingleGroup(int id, IRebarSingleGroup group)
		{
			this.RebarSingleGroups[id] = group;
			this.Modify();
		}

		/// <inheritdoc/>
		public void AddRebarStirrupGroup(int id, IRebarStirrupGroup group)
		{
			this.RebarStirrupGroups[id] = group;
			this.Modify();
		}

		/// <inheritdoc/>
		public void AddRebarSingleGroup(int id, IRebarSingleGroup group, bool replace)
		{
			if (replace || !this.RebarSingleGroups.ContainsKey(id))
			{
				this.AddRebarSingleGroup(id, group);
			}
		}

		/// <inheritdoc/>
		public void AddRebarStirrupGroup(int id, IRebarStirrupGroup group, bool replace)
		{
			if (replace || !this.RebarStirrupGroups.ContainsKey(id))
			{
				this.AddRebarStirrupGroup(id, group);
			}
		}

		/// <inheritdoc/>
		public void RemoveRebarSingleGroup(int id)
		{
			if (this.RebarSingleGroups.Remove(id))
			{
				this.Modify();
			}
		}

		/// <inheritdoc/>
		public void RemoveRebarStirrupGroup(int id)
		{
			if (this.RebarStirrupGroups.Remove(id))
			{
				this.Modify();
			}
		}

		/// <inheritdoc/>
		public IDictionary<int, IRebarSingleGroup> GetRebarSingleGroups() => this.RebarSingleGroups;

		/// <inheritdoc/>
		public IDictionary<int, IRebarStirrupGroup> GetStirrupGroups() => this.RebarStirrupGroups;

		/// <inheritdoc/>
		public void UpdateRebarSingleGroup(int id, IRebarSingleGroup group, bool replace) => this.AddRebarSingleGroup(id, group, replace);

		/// <inheritdoc/>
		public void UpdateRebarStirrupGroup(int id, IRebarStirrupGroup group, bool replace) => this.AddRebarStirrupGroup(id, group, replace);

		/// <inheritdoc/>
		public IReinforcedDesignMember Reinforcement => this;

		/// <inheritdoc/>
		public IEnumerable<IRebarSingleGroup> RebarsSingleGroups => this.RebarSingleGroups.Values;
	}
}
