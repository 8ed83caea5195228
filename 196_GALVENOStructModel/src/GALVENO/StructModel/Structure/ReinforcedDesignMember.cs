using System;
using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.DataModel;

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
		public IDictionary<int, IRebarSingleGroup> RebarSingleGroups { get; } = new Dictionary<int, IRebarSingleGroup>();

		/// <inheritdoc/>
		public IDictionary<int, IRebarStirrupGroup> RebarStirrupGroups { get; } = new Dictionary<int, IRebarStirrupGroup>();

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
		public IDictionary<int, IRebarSingleGroup> GetRebarSingleGroups() => this.RebarSingleGroups;

		/// <inheritdoc/>
		public IDictionary<int, IRebarStirrupGroup> GetStirrupGroups() => this.RebarStirrupGroups;
	}
}
