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
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Loading
{

	public class StrainLoadOnLine : OpenElementId
	{
		public string Label { get; set; }
		public StrainImpulse Impulse { get; set; }
		public StrainImpulse LimitedImpulse { get; set; }
		public double FirstPosition { get; set; }
		public double LastPosition { get; set; }
		public ReferenceElement ReferenceElement { get; set; }
		public StrainImpulse ValueImpulseStart { get; set; }
		public StrainImpulse ValueImpulseEnd { get; set; }
		public double StartAtX { get; set; }
		public double StopAtX { get; set; }
	}
}
