using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
	public class ConnectionData : OpenElementId
	{
		public int ConenctionPointId { get; set; }

		/// <summary>Another name of <see cref="ConenctionPointId"/>, as the Tekla link sets it.</summary>
		[System.Xml.Serialization.XmlIgnore]
		[Newtonsoft.Json.JsonIgnore]
		public int ConnectionPointId { get => ConenctionPointId; set => ConenctionPointId = value; }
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
