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

	public class Stirrup
	{
		public ReferenceElement CrossSectionComponent { get; set; }
		public PolyLine2D Path2D { get; set; }
		public double Diameter { get; set; }
		public double DiameterOfMandrel { get; set; }
		public double Distance { get; set; }
		public double Area { get; set; }
		public int Count { get; set; }
		public double Step { get; set; }
		public bool ManualSpacento3m { get; set; }
	}
}
