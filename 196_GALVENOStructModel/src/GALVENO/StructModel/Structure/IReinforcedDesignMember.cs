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

		/// <summary>Gets the groups of single bars, each under its id (<see cref="RebarSingleGroups"/>).</summary>
		System.Collections.Generic.IDictionary<int, IRebarSingleGroup> GetRebarSingleGroups();

		/// <summary>Gets the groups of stirrups, each under its id (<see cref="RebarStirrupGroups"/>).</summary>
		System.Collections.Generic.IDictionary<int, IRebarStirrupGroup> GetStirrupGroups();
	}
}
