using CI.Common.CheckMember;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The reinforcement of a design member: its bars, stirrups and reinforced sections, kept
	/// with the design member they are laid in.
	/// </summary>
	public interface IReinforcedDesignMember : IModelItem
	{
		IDesignMember DesignMember { get; set; }

		/// <summary>Gets the groups of single bars, each under its id.</summary>
		System.Collections.Generic.IDictionary<int, IRebarSingleGroup> RebarSingleGroups { get; }

		/// <summary>Gets the groups of stirrups, each under its id.</summary>
		System.Collections.Generic.IDictionary<int, IRebarStirrupGroup> RebarStirrupGroups { get; }

		/// <summary>Adds a group of single bars under the id.</summary>
		void AddRebarSingleGroup(int id, IRebarSingleGroup group);

		/// <summary>Adds a group of stirrups under the id.</summary>
		void AddRebarStirrupGroup(int id, IRebarStirrupGroup group);

		/// <summary>Adds a group of single bars under the id; a group already there is replaced only when <paramref name="replace"/> is set.</summary>
		void AddRebarSingleGroup(int id, IRebarSingleGroup group, bool replace);

		/// <summary>Adds a group of stirrups under the id; a group already there is replaced only when <paramref name="replace"/> is set.</summary>
		void AddRebarStirrupGroup(int id, IRebarStirrupGroup group, bool replace);

		/// <summary>Puts the group of single bars under the id, as <see cref="AddRebarSingleGroup(int, IRebarSingleGroup, bool)"/> does.</summary>
		void UpdateRebarSingleGroup(int id, IRebarSingleGroup group, bool replace);

		/// <summary>Puts the group of stirrups under the id, as <see cref="AddRebarStirrupGroup(int, IRebarStirrupGroup, bool)"/> does.</summary>
		void UpdateRebarStirrupGroup(int id, IRebarStirrupGroup group, bool replace);

		/// <summary>The member's reinforcement: the member itself, as 020's reducer reads its groups through it.</summary>
		IReinforcedDesignMember Reinforcement { get; }

		/// <summary>The groups of single bars (<see cref="RebarSingleGroups"/>'s values).</summary>
		System.Collections.Generic.IEnumerable<IRebarSingleGroup> RebarsSingleGroups { get; }

		/// <summary>Takes the group of single bars with the id out of the member.</summary>
		void RemoveRebarSingleGroup(int id);

		/// <summary>Takes the group of stirrups with the id out of the member.</summary>
		void RemoveRebarStirrupGroup(int id);

		/// <summary>Gets the reinforced sections laid in the member, one an element at most.</summary>
		System.Collections.Generic.IList<IDesignMemberReinforcedSection> ReinforcedSections { get; }

		/// <summary>Gets the reinforced sections laid in the member (<see cref="ReinforcedSections"/>).</summary>
		System.Collections.Generic.IList<IDesignMemberReinforcedSection> GetReinforcedSections();

		/// <summary>Gets the reinforced section laid at the element, or null.</summary>
		IDesignMemberReinforcedSection GetDMeRS(int elementId);

		/// <summary>Lays the section in the member at the element (which may be null) and returns it.</summary>
		IDesignMemberReinforcedSection AddSection(IElement1D element, GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection section);

		/// <summary>A copy of the member with its own lists of groups and sections (the groups and sections themselves are shared).</summary>
		object Clone();

		/// <summary>Gets the groups of single bars, each under its id (<see cref="RebarSingleGroups"/>).</summary>
		System.Collections.Generic.IDictionary<int, IRebarSingleGroup> GetRebarSingleGroups();

		/// <summary>Gets the groups of stirrups, each under its id (<see cref="RebarStirrupGroups"/>).</summary>
		System.Collections.Generic.IDictionary<int, IRebarStirrupGroup> GetStirrupGroups();
	}
}
