using System.Collections.Generic;

namespace SyneLin.OpenModel.Model
{
	public class PretensionedTendonGroup : OpenElementId
	{
		public string Name { get; set; }
		public List<PretensionedTendonGroupItem> Items { get; set; } = new List<PretensionedTendonGroupItem>();
	}
}
