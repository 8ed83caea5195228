using System.Collections.Generic;

namespace CI.ApplicationSettings.Cost
{
	/// <summary>
	/// The unit costs of one header item (a bolt grade), one a size.
	/// </summary>
	public class CostSet
	{
		public string HeaderItem { get; set; }

		public List<CostItem> CostItems { get; set; }
	}
}
