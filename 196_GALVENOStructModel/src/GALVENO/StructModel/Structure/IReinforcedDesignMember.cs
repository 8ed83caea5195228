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
	}
}
