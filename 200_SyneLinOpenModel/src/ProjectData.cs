using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Detail;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel
{

	public class ProjectData : OpenElementId
	{
		public string Name { get; set; }
		public string Number { get; set; }
		public string Description { get; set; }
		public string Author { get; set; }
		public DateTime Date { get; set; }
		public string Designer { get; set; }
		public string Job { get; set; }
		public string Comment { get; set; }
		public string DesignerComment { get; set; }
		public string Descriptor { get; set; }
	}
}
