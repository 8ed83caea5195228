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

	public class Member1D : OpenElementId
	{
		public string Name { get; set; }
		public Member1DType Type { get; set; }
		public List<ReferenceElement> Elements1D { get; set; } = new List<ReferenceElement>();
		[XmlIgnore] public List<ReferenceElement> ReferenceElements => Elements1D;
		[XmlIgnore] public List<ReferenceElement> Element1D => Elements1D;
		public ReferenceElement StartHingeId { get; set; }
		public ReferenceElement EndHingeId { get; set; }
	}
}
