using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Detail;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
	using Material = SyneLin.OpenModel.Material.Material;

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
