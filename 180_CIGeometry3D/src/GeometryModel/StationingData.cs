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

		/// <summary>The stationing's length at the end of this part (the presenter's name for Distance).</summary>
		public double Length => Distance;

		/// <summary>The part's segment (the presenter's name for Segment).</summary>
		public ILineSegment3D StationingSegment => Segment;
	}
}
