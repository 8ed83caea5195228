
namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A bar's path given by its points.
	/// </summary>
	public interface IRebarParentElementPoint3D : IRebarParentElementBase
	{

	}
}
