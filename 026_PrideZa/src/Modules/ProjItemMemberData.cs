/*
 * Holds one member item's image file path, loaded summary results and working directory.
 */
using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.Modules
{
	public class ProjItemMemberData
	{
		public string ImageFileName { get; internal set; }

		public SummaryResults Results { get; internal set; }
		public string Root { get; internal set; }
	}
}
