namespace CI.Geometry3D
{
	/// <summary>
	/// A circular arc through its start, intermediate and end point; a model item, as the handlers store it.
	/// </summary>
	public class ArcSegment3D : CI.DataModel.ElementBase, IArcSegment3D
	{
		public ArcSegment3D()
		{
		}

		public ArcSegment3D(IPoint3D startPoint, IPoint3D intermedPoint, IPoint3D endPoint)
		{
			StartPoint = startPoint;
			IntermedPoint = intermedPoint;
			EndPoint = endPoint;
		}

		public IPoint3D StartPoint { get; set; }

		public IPoint3D IntermedPoint { get; set; }

		public IPoint3D EndPoint { get; set; }

		public SegmentType SegmentType { get; set; } = SegmentType.Arc;

		public ISegment3D CloneSegment(bool clonePoints = true)
		{
			return clonePoints
				? new ArcSegment3D(new Point3D(StartPoint), new Point3D(IntermedPoint), new Point3D(EndPoint))
				: new ArcSegment3D(StartPoint, IntermedPoint, EndPoint);
		}
	}
}
