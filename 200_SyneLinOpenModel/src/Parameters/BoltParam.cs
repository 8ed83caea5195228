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
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Message;

namespace SyneLin.OpenModel.Parameters
{

	[XmlInclude(typeof(AnchorParam))]
	public class BoltParam
	{
		public string Name { get; set; }
		public Symmetry RowsSymmetry { get; set; }
		public Symmetry ColsSymmetry { get; set; }
		public System.Guid TableId { get; set; }
		public System.Guid ItemId { get; set; }
		public NumberGroups Rows { get; set; }
		public NumberGroups Cols { get; set; }
		public NumberGroups Radii { get; set; }
		public NumberGroups Angles { get; set; }
		public bool ShearInThread { get; set; }
	}
}
