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

	public class CutBeamByBeamData : OpenElementId
	{
		public ReferenceElement CuttingObject { get; set; }
		public DistanceComparison DistanceComparison { get; set; }
		public DistanceComparison PlaneOfCut { get; set; }
		public ReferenceElement ModifiedObject { get; set; }
		public bool IsWeld { get; set; }
		public CutOrientation Orientation { get; set; }
		public CutMethod Method { get; set; }
		public DistanceComparison PlaneOnCuttingObject { get; set; }
		public double Offset { get; set; }
		public WeldType WeldType { get; set; }
		public double WeldThickness { get; set; }
	}
}
