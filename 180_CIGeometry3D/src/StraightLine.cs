namespace CI.Geometry3D
{
	/// <summary>
	/// An endless straight line through a point in a direction.
	/// </summary>
	public class StraightLine
	{
		public StraightLine()
		{
		}

		public StraightLine(IPoint3D point, Vector3D direction)
		{
			Point = point;
			Direction = direction;
		}

		public IPoint3D Point { get; set; }

		public Vector3D Direction { get; set; }
	}
}
