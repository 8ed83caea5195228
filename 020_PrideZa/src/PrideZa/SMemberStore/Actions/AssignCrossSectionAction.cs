using System.Collections.Generic;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Gives the 1D elements the stored cross-section, at their beginning and at their end.
	/// </summary>
	public class AssignCrossSectionAction : IChangeModelAction
	{
		public AssignCrossSectionAction(int crossSectionId, IEnumerable<int> elementIds)
		{
			CrossSectionId = crossSectionId;
			ElementIds = elementIds;
		}

		public int CrossSectionId { get; }

		public IEnumerable<int> ElementIds { get; }

		public override string ToString() => CrossSectionId.ToString();
	}
}
