using CI.Geometry2D;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// A section line through the model's walls, along which the results are read: its name and
	/// its geometry, a polyline from one edge of the walls' box to the other.
	/// </summary>
	public class CutLine2D
	{
		public string Name { get; set; }

		public IPolyLine2D Geometry { get; set; }
	}
}
