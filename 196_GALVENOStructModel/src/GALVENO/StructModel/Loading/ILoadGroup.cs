using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A group of load cases that act together, with the factors of the group.
	/// </summary>
	public interface ILoadGroup : IModelItem
	{
	}
}
