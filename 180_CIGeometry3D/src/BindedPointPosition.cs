namespace CI.Geometry3D
{
	/// <summary>
	/// A position on a segment, as its parameter (0 at the start, 1 at the end), with the point
	/// of the model that is bound there, if any.
	/// </summary>
	public class BindedPointPosition
	{
		public BindedPointPosition(double parameter)
			: this(parameter, null)
		{
		}

		public BindedPointPosition(double parameter, IPoint3D point)
		{
			this.Parameter = parameter;
			this.Point = point;
		}

		public double Parameter { get; set; }

		public IPoint3D Point { get; set; }
	}
}
