namespace CI.Geometry3D
{
	/// <summary>
	/// A point of the 3D space given by its coordinates.
	/// </summary>
	public interface IPoint3D
	{
		double X { get; set; }

		double Y { get; set; }

		double Z { get; set; }

		int Id { get; set; }
	}
}
