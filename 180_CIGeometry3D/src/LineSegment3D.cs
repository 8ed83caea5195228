namespace CI.Geometry3D
{
	/// <summary>
	/// A straight segment from its start to its end point; a model item, as the handlers store it.
	/// </summary>
	public class LineSegment3D : CI.DataModel.ElementBase, ILineSegment3D
	{
		public LineSegment3D()
		{
		}

		public LineSegment3D(IPoint3D startPoint, IPoint3D endPoint)
		{
			StartPoint = startPoint;
			EndPoint = endPoint;
		}

		public IPoint3D StartPoint { get; set; }

		public IPoint3D EndPoint { get; set; }

		public SegmentType SegmentType { get; set; } = SegmentType.Line;

		public ISegment3D CloneSegment(bool clonePoints = true)
		{
			return clonePoints ? new LineSegment3D(new Point3D(StartPoint), new Point3D(EndPoint)) : new LineSegment3D(StartPoint, EndPoint);
		}
	}
}
