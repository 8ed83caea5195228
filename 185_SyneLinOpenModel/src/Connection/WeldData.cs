using System.Collections.Generic;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Connection
{
	public class WeldData : OpenElementId
	{
		public string Name { get; set; }
		public double Size { get; set; }
		public double Length { get; set; }
		public string PartId { get; set; }
		public Point3D StartPoint { get; set; }
		public Point3D EndPoint { get; set; }
		public string Material { get; set; }
		public double Thickness { get; set; }
		public WeldType WeldType { get; set; }
		public Point3D Start { get; set; }
		public Point3D End { get; set; }
		public List<string> ConnectedPartIds { get; set; } = new List<string>();
	}
}
