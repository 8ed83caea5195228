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
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.CrossSection
{
	using Material = SyneLin.OpenModel.Material.Material;

	[XmlInclude(typeof(CrossSectionGeneralColdFormed))]
	public class CrossSectionParameter : CrossSection
	{
		public CrossSectionType CrossSectionType { get; set; }
		public ReferenceElement Material { get; set; }
		public double CrossSectionRotation { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public List<Parameter> Parameters { get; set; } = new List<Parameter>();
	}
}
