using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// An initial imperfection of the structure: the point that is moved, where on its segments it lies, and
	/// the vector it is moved by.
	/// </summary>
	public interface IInitialImperfectionOfPoint : IModelItem
	{
		IPoint3D Point { get; set; }

		PointImperfectionLocation ImperfectionLocation { get; set; }

		Vector3D Imperfections { get; set; }
	}
}
