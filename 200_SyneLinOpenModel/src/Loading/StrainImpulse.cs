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

	public class StrainImpulse
	{
		public double PsiY { get; set; }
		public double PsiZ { get; set; }
		public double KappaX { get; set; }
		public double KappaY { get; set; }
		public double KappaZ { get; set; }
		public double Epsilon0 { get; set; }
		public double EpsX { get; set; }
		public double PhiX { get; set; }
		public double PhiY { get; set; }
		public double PhiZ { get; set; }
		public double GammaXY { get; set; }
		public double GammaXZ { get; set; }
	}
}
