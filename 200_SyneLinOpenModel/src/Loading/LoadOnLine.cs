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

	public class LoadOnLine : OpenElementId
	{
		public string Label { get; set; }
		public LoadImpulse Impulse { get; set; }
		public LoadImpulse LimitedImpulse { get; set; }
		public double FirstPosition { get; set; }
		public double LastPosition { get; set; }
		public double Distance { get; set; }
		public LoadProjection LoadProjection { get; set; }
		[XmlIgnore] public LoadProjection Projection => LoadProjection;
		public ReferenceElement Member { get; set; }
		public ReferenceElement ReferenceElement { get; set; }
		public LoadImpulse ValueImpulseStart { get; set; }
		public LoadImpulse ValueImpulseEnd { get; set; }
		public double StartAtX { get; set; }
		public double StopAtX { get; set; }
		public LoadDirection Direction { get; set; }
		public LoadType Type { get; set; }
	}
}
