using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A group of longitudinal bars of a reinforced design member, laid directly or taken from
	/// one of its reinforced sections.
	/// </summary>
	public interface IRebarSingleGroup : IModelItem
	{
		/// <summary>Gets the bars of the group.</summary>
		IList<IRebarSingle> Rebars { get; }

		/// <summary>Gets or sets the reinforced section the bars come from; null for bars laid directly.</summary>
		IDesignMemberReinforcedSection ReinforcedSection { get; set; }

		/// <summary>Adds a single bar to the group.</summary>
		void AddRebarSingle(IRebarSingle rebar);

		/// <summary>Gets or sets the parts of the member where the group's bars lie.</summary>
		IList<IRebarSingleGroupPattern> ExistingPartsPattern { get; set; }

		/// <summary>Adds a part where the group's bars lie.</summary>
		void AddPattern(IRebarSingleGroupPattern pattern);

		/// <summary>Puts the part in place of the group's part with its id.</summary>
		void UpdatePattern(IRebarSingleGroupPattern pattern);

		/// <summary>Takes the group's part with the id of the given one out.</summary>
		void RemovePattern(IRebarSingleGroupPattern pattern);
	}
}
