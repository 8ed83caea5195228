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

	public class AnchorParam : BoltParam
	{
		public List<int> Counts { get; set; } = new List<int>();
		public CoordinateSystemMethod CoordinateSystem { get; set; }
		public PositionRelatedTo RowsPosition { get; set; }
		public PositionRelatedTo ColsPosition { get; set; }
		public PolarInputType PolarInput { get; set; }
		public PositionRelatedTo PolarPosition { get; set; }
		public BoltShearType BoltInteraction { get; set; }
		public NumberGroups RowsNegative { get; set; }
		public NumberGroups ColsNegative { get; set; }
		public GridType RowsGridType { get; set; }
		public GridType ColsGridType { get; set; }
		public double Length { get; set; }
		public AnchorType AnchorTypeData { get; set; }
		public double AnchorTypeSize { get; set; }
	}
}
