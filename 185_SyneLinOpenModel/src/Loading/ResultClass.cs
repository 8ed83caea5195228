using System.Collections.Generic;

namespace SyneLin.OpenModel.Loading
{
	public class ResultClass : OpenElementId
	{
		public string Name { get; set; }
		public TypeResultsClass TypeResultClass { get; set; }
		public List<SelectionItemForResults> ListItem { get; set; } = new List<SelectionItemForResults>();
	}
}
