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
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Material
{

	[XmlInclude(typeof(MatSteelAISC))]
	[XmlInclude(typeof(MatSteelAUS))]
	[XmlInclude(typeof(MatSteelCHN))]
	[XmlInclude(typeof(MatSteelCISC))]
	[XmlInclude(typeof(MatSteelEc2))]
	[XmlInclude(typeof(MatSteelHKG))]
	[XmlInclude(typeof(MatSteelIND))]
	[XmlInclude(typeof(MatSteelRUS))]
	public class MatSteel : Material
	{
		public double fy { get; set; }
		public double fu { get; set; }
		public double fy40 { get; set; }
		public double fu40 { get; set; }
		public MaterialStrengthProperty MaterialStrength { get; set; }
	}
}
