using CI.DataModel;

namespace CI.Geometry3D.GeometryModel
{
	/// <summary>
	/// A model element that is placed by a geometry item (a point on a line, a polyline ...).
	/// </summary>
	public interface IGeometryElementBase
	{
		ElementBase Geometry { get; set; }
	}
}
