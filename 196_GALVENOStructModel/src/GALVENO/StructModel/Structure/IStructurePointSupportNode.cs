
namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A support of the structure in a point, as the structure itself holds it (the full type of a point support).
	/// </summary>
	public interface IStructurePointSupportNode : IPointSupportNode
	{
	}
}
