using System.Collections.Generic;

namespace SyneLin.OpenModel.Result
{
	public class ResultOfLoading
	{
		public int Id { get; set; }
		public LoadingType LoadingType { get; set; }
		public List<ResultOfLoadingItem> Items { get; set; } = new List<ResultOfLoadingItem>();
	}
}
