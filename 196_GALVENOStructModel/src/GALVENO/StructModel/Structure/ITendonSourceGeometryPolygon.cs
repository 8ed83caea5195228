using System.Collections.Generic;
using CI.Geometry2D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A polygon of a tendon's source geometry in one projection, and the curve through its points.</summary>
	public interface ITendonSourceGeometryPolygon
	{
		/// <summary>Gets the polygon's points, in their order along the beam.</summary>
		IList<ITendonSourceGeometryPolygonPoint> Points { get; }

		/// <summary>Gets the points of the curve, one for each of the polygon's points.</summary>
		IList<IdaComPoint2D> RealPoints { get; }

		/// <summary>Gets the curve of the tendon through the polygon.</summary>
		IPolyLine2D Curve { get; }

		/// <summary>Gets or sets the reference geometry the polygon is laid along.</summary>
		ITendonReferenceGeometry ReferenceGeometry { get; set; }

		/// <summary>Adds a point to the polygon, in its place along the beam; tells whether it was added.</summary>
		bool AddPoint(ITendonSourceGeometryPolygonPoint point);

		/// <summary>Removes a point from the polygon; tells whether it was one of its points.</summary>
		bool RemovePoint(ITendonSourceGeometryPolygonPoint point);

		/// <summary>Gets the place of a point among the polygon's points (-1 if it is none of them).</summary>
		int IndexOf(ITendonSourceGeometryPolygonPoint point);

		/// <summary>Makes the polygon's points from a 2D polygon, with heights measured from the given edge.</summary>
		void CreateFromPolygon(IPolygon2D polygon, VerticalDistanceFrom verticalDistance);
	}
}
