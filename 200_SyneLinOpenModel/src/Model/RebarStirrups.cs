using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Detail;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Model
{
	using Material = SyneLin.OpenModel.Material.Material;

	public class RebarStirrups : OpenElementId
	{
		public ReferenceElement Material { get; set; }
		public ReferenceElement Shape { get; set; }
		public ReferenceElement ConstructionStageOfCreation { get; set; }
		public ReferenceElement ConstructionStageOfRemoving { get; set; }
		public double Diameter { get; set; }
		public List<Point3D> PositionsOnRamus { get; set; } = new List<Point3D>();
	}
}
