using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A part of a member where a group of single bars lies, kept in the group under its id.
	/// </summary>
	public interface IRebarSingleGroupPattern : IRebarPatternBase, IModelItem
	{
	}
}
