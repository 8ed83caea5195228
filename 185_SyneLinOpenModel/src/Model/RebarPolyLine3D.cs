using System.Collections.Generic;

namespace SyneLin.OpenModel.Model
{
	/// <summary>
	/// The centre line of a bar: its start point and the segments that follow it, each ending in
	/// a point with the bend radius there.
	/// </summary>
	public class RebarPolyLine3D
	{
		public RebarPoint3D StartPoint { get; set; }

		public List<RebarSegment3D> Segments { get; set; } = new List<RebarSegment3D>();
	}
}
