namespace CI.Geometry3D.GeometryModel
{
	/// <summary>
	/// One part of a stationing along a member: its segment and the distance of its end from the
	/// member's start.
	/// </summary>
	public class StationingData
	{
		public StationingData(ILineSegment3D segment, double distance)
		{
			Segment = segment;
			Distance = distance;
		}

		public ILineSegment3D Segment { get; }

		public double Distance { get; }

		public bool HasStartArrow { get; set; }
	}
}
