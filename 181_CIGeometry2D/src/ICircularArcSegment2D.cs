using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A circular arc segment: from the start point through <see cref="Point"/> to its end point.
	/// </summary>
	public interface ICircularArcSegment2D : ISegment2D
	{
		Point Point { get; set; }
	}
}
