using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A reinforced section laid in a design member (its bars and stirrups of one cross-section),
	/// which the member's bar groups refer to.
	/// </summary>
	public interface IDesignMemberReinforcedSection : IModelItem
	{
		/// <summary>Gets or sets the reinforced section; null until one is given.</summary>
		IReinforcedSection ReinforcedSection { get; set; }
	}
}
