using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Connection
{
	public class FoldedPlateData : OpenElementId
	{
		public List<PlateData> Plates { get; set; } = new List<PlateData>();
		public List<BendData> Bends { get; set; } = new List<BendData>();
		[XmlIgnore] public List<BendData> Relations { get => Bends; set => Bends = value; }
	}
}
