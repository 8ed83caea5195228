using System.Collections.Generic;

namespace SyneLin.OpenModel.CrossSection
{
	public class ReinforcedCrossSection : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement ReferenceElement { get; set; }
		public List<ReinforcedBar> ReinforcedBars { get; set; } = new List<ReinforcedBar>();
		public List<Stirrup> Stirrups { get; set; } = new List<Stirrup>();
	}
}
