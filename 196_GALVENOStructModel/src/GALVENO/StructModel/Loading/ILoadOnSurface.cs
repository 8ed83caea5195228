using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load spread over a surface, in a load case.
	/// </summary>
	public interface ILoadOnSurface : IModelItem
	{
	}
}
