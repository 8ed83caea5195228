using CI.Common.CheckMember;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A design member as a substructure holds it.
	/// </summary>
	public interface IDesignMemberInSubStructure : IModelItem
	{
		/// <summary>Gets or sets the design member.</summary>
		IDesignMember DesignMember { get; set; }
	}
}
