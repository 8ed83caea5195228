using System.Collections.Generic;

namespace GALVENO.Results
{
	/// <summary>
	/// The result properties a results service offers, in the order they were added.
	/// </summary>
	public class ListResultsProp
	{
		private readonly List<IResultsProperty> list = new List<IResultsProperty>();

		public void AddProp(IResultsProperty resultsProperty)
		{
			this.list.Add(resultsProperty);
		}

		public List<IResultsProperty> MyList()
		{
			return this.list;
		}
	}
}
