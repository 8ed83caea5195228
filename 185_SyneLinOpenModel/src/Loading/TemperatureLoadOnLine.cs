using System.Collections.Generic;

namespace SyneLin.OpenModel.Loading
{
	[OpenModelClass("GALVENO.StructModel.Loading.TemperatureLoadOnLine", "GALVENO.StructModel.Loading.TemperatureLoadOnLine")]
	public class TemperatureLoadOnLine : OpenElementId
	{
		public string Label { get; set; }
		public string TemperatureFile { get; set; }
		public ReferenceElement ReferenceElement { get; set; }
		public List<CrossSectionComponentEdges> CrossSectionComponentEdges { get; set; } = new List<CrossSectionComponentEdges>();
		public TemperatureDirection Direction { get; set; }
	}
}
