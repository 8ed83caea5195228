using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A position on a design member where its sections are checked.
	/// </summary>
	public interface ICheckPositionOnDesignMember1D : IModelItem
	{
	}
}
