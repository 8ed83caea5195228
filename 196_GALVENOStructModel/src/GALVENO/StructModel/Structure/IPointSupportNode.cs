using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A support of the structure in a point.
	/// </summary>
	public interface IPointSupportNode : IModelItem
	{
		/// <summary>Gets or sets the point supported.</summary>
		IPoint3D GeoPoint { get; set; }

		/// <summary>The support's axes, placed at its point.</summary>
		IMatrix44 GetCoordinateSystemMatrix();
	}
}
