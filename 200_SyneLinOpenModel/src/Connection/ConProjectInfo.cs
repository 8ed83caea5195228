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

	public class ConProjectInfo
	{
		public string Name { get; set; }
		public string ProjectNumber { get; set; }
		public string Author { get; set; }
		public string Description { get; set; }
		public string DesignCode { get; set; }
		public DateTime Date { get; set; }
		public List<ConnectionInfo> Connections { get; set; } = new List<ConnectionInfo>();
	}
}
