using System.Collections.Generic;

namespace SyneLin.OpenModel.Loading
{
	public class CrossSectionComponentEdges
	{
		public string ComponentLabel { get; set; }
		public int ComponentOrderIndex { get; set; }
		public ReferenceElement CrossSectionComponent { get; set; }
		public List<int> Edges { get; set; } = new List<int>();
	}
}
