using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A 2D element of the structure (a part of a slab or a wall).
	/// </summary>
	public interface IElement2D : IModelItem
	{
	}
}
