using System.Windows;

namespace IdeaMesher
{
	/// <summary>
	/// A point of a plate around which its mesh is refined (a hole's or a bolt's centre), in the
	/// plate's plane.
	/// </summary>
	public class RefinePoint
	{
		public RefinePoint(Point position)
		{
			Position = position;
		}

		public Point Position { get; }
	}
}
