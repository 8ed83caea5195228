using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A list of elements of the analysis model.
	/// </summary>
	public class ElementsList : IElementsList
	{
		public int Id { get; set; }

		public List<int> Elements { get; } = new List<int>();

		public int IndexOfStoreElements { get; set; }

		public void AddMember(int elementId)
		{
			Elements.Add(elementId);
		}
	}
}
