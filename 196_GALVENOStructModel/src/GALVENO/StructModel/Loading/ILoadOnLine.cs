using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load spread along a line, in a load case.
	/// </summary>
	public interface ILoadOnLine : IModelItem
	{
	}
}
