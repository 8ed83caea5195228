using System.Collections.Generic;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
	/// <summary>
	/// The shape of a bar: its first point and the segments that follow it, each ending at its own
	/// point (with the bend radius there). It is a rebar shape's source geometry.
	/// </summary>
	public class RebarPolyLine3D : PolyLine3D
	{
		public RebarPoint3D StartPoint { get; set; }

		public new List<RebarSegment3D> Segments { get; set; } = new List<RebarSegment3D>();
	}
}
