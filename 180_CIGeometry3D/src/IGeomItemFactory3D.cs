namespace CI.Geometry3D
{
	/// <summary>
	/// Creates the geometric items of a model and stores them in the model's containers.
	/// </summary>
	public interface IGeomItemFactory3D
	{
		IPoint3D CreatePoint3D(double x, double y, double z, int id = 0);

		ILineSegment3D CreateLineSegment3D(IPoint3D startPoint, IPoint3D endPoint);

		IPolyLine3D CreatePolyLine3D();

		IPointOnLine CreatePointOnLine();

		IRegion3D CreateRegion3D();

		int AddPoint(IPoint3D point);

		int AddPointOnLine(IPointOnLine point);

		int AddPointOnRegion(IPointOnRegion point);

		int AddLineSegment(ILineSegment3D segment);

		int AddArcSegment(IArcSegment3D segment);

		int AddPolyline(IPolyLine3D polyline);

		int AddRegion(IRegion3D region);
	}
}
