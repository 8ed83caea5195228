using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
	public class BeamData : OpenElementId
	{
		public string Name { get; set; }
		public string OriginalModelId { get; set; }
		public bool IsAdded { get; set; }
		public bool MirrorY { get; set; }
		public bool RefLineInCenterOfGravity { get; set; }
		public bool AutoAddCutByWorkplane { get; set; }
		public bool IsNegativeObject { get; set; }
		public bool IsBearingMember { get; set; }
		public bool IsMember { get; set; }
		public bool IsMainMember { get; set; }
		public bool IsMainMaterial { get; set; }
		public string MprlName { get; set; }
		public string CrossSectionType { get; set; }
		public ReferenceElement AddedMember { get; set; }
		public double AddedMemberLength { get; set; }
		public List<CutData> Cuts { get; set; } = new List<CutData>();
		public List<PlateData> Plates { get; set; } = new List<PlateData>();
	}
}
