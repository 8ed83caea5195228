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

	public class ConnectionData : OpenElementId
	{
		public int ConenctionPointId { get; set; }
		public int ConnectionPointId { get; set; }
		public List<BeamData> Beams { get; set; } = new List<BeamData>();
		public List<PlateData> Plates { get; set; } = new List<PlateData>();
		public List<FoldedPlateData> FoldedPlates { get; set; } = new List<FoldedPlateData>();
		public List<WeldData> Welds { get; set; } = new List<WeldData>();
		public List<BoltGrid> BoltGrids { get; set; } = new List<BoltGrid>();
		public List<AnchorGrid> AnchorGrids { get; set; } = new List<AnchorGrid>();
		public List<ConcreteBlockData> ConcreteBlocks { get; set; } = new List<ConcreteBlockData>();
		public List<CutBeamByBeamData> CutBeamByBeams { get; set; } = new List<CutBeamByBeamData>();
		public string ToJson() { return Newtonsoft.Json.JsonConvert.SerializeObject(this); }
	}
}
