using CI.DataModel;

namespace CI.Geometry3D
{
	/// <summary>
	/// Creates geometric items and adds them to the containers of a storage; the id an item gets
	/// is its container's. Without a storage the items are only created, and adding gives 0.
	/// </summary>
	public class GeomItemFactory3D : IGeomItemFactory3D
	{
		private readonly IContainerStorage storage;

		public GeomItemFactory3D()
		{
		}

		public GeomItemFactory3D(IContainerStorage storage)
		{
			this.storage = storage;
		}

		public IPoint3D CreatePoint3D(double x, double y, double z, int id = 0)
		{
			return new Point3D(x, y, z) { Id = id };
		}

		public ILineSegment3D CreateLineSegment3D(IPoint3D startPoint, IPoint3D endPoint)
		{
			return new LineSegment3D(startPoint, endPoint);
		}

		public ILineSegment3D CreateLineSegment(IPoint3D startPoint, IPoint3D endPoint) => CreateLineSegment3D(startPoint, endPoint);

		public IPolyLine3D CreatePolyLine3D()
		{
			return new PolyLine3D();
		}

		public IPolyLine3D CreatePolyLine() => CreatePolyLine3D();

		public IPointOnLine CreatePointOnLine()
		{
			return new PointOnLine();
		}

		public IRegion3D CreateRegion3D()
		{
			return new Region3D();
		}

		public int AddPoint(IPoint3D point) => Store(point);

		public int AddPointOnLine(IPointOnLine point) => Store(point);

		public int AddPointOnRegion(IPointOnRegion point) => Store(point);

		public int AddLineSegment(ILineSegment3D segment) => Store(segment);

		public int AddArcSegment(IArcSegment3D segment) => Store(segment);

		public int AddPolyline(IPolyLine3D polyline) => Store(polyline);

		public int AddRegion(IRegion3D region) => Store(region);

		private int Store<T>(T item)
			where T : class
		{
			if (this.storage == null || item == null)
			{
				return 0;
			}

			int id = this.storage.GetContainer<T>().Add(item);
			if (item is IModelItem modelItem)
			{
				modelItem.Id = id;
			}
			else if (item is IPoint3D point)
			{
				point.Id = id;
			}

			return id;
		}
	}
}
