using System.Collections.Generic;
using System.Xml.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Connection
{
	[XmlInclude(typeof(AnchorGrid))]
	public class BoltGrid : OpenElementId
	{
		public List<Point3D> Bolts { get; set; } = new List<Point3D>();
		public string Type { get; set; }
		public double Size { get; set; }
		public double HoleClearance { get; set; }
		public double HeadWidth { get; set; }
		public double NutHeight { get; set; }
		public double LengthOfThread { get; set; }
		public string Standard { get; set; }
		public string BoltAssemblyName { get; set; }
		public ReferenceElement BoltAssembly { get; set; }
		public string Material { get; set; }
		public double Diameter { get; set; }
		public double HeadDiameter { get; set; }
		public double DiagonalHeadDiameter { get; set; }
		public double HeadHeight { get; set; }
		public double BoreHole { get; set; }
		public double HoleDiameter { get; set; }
		public double TensileStressArea { get; set; }
		public double NutThickness { get; set; }
		public double AnchorLen { get; set; }
		public bool IsAnchor { get; set; }
		public Point3D Origin { get; set; }
		public Vector3D AxisX { get; set; }
		public Vector3D AxisY { get; set; }
		public Vector3D AxisZ { get; set; }
		public List<Point3D> Positions { get; set; } = new List<Point3D>();
		public List<string> ConnectedPartIds { get; set; } = new List<string>();
		public List<int> ConnectedPlates { get; set; } = new List<int>();
	}
}
