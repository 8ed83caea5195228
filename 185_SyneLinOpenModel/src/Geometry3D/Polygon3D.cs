using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry3D
{
	public class Polygon3D
	{
		public List<Point3D> Points { get; set; } = new List<Point3D>();
	}
}
