/*
 * Per-item data cached by MemberModuleIS: an image file name, a SummaryResults value and a root
 * string, readable publicly but settable only inside the assembly.
 */
using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.Modules
{
	public class ProjItemMemberData
	{
		private string imageFileName;

		private SummaryResults results;

		private string root;

		public string ImageFileName
		{
			get
			{
				return imageFileName;
			}
			internal set
			{
				imageFileName = value;
			}
		}

		public SummaryResults Results
		{
			get
			{
				return results;
			}
			internal set
			{
				results = value;
			}
		}

		public string Root
		{
			get
			{
				return root;
			}
			internal set
			{
				root = value;
			}
		}
	}
}
