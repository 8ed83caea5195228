using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// The issues that a validation or an import found, for one model item or for the whole model.
	/// </summary>
	public class NonConformityIssues : INonConformityIssues
	{
		public NonConformityIssues()
		{
		}

		public NonConformityIssues(IModelItem modelItem)
		{
			this.ModelItem = modelItem;
		}

		public IModelItem ModelItem { get; }

		public List<INonConformityIssue> NonConformity { get; } = new List<INonConformityIssue>();

		public void AddNonConformityIssue(INonConformityIssue issue)
		{
			if (issue != null)
			{
				this.NonConformity.Add(issue);
			}
		}
	}
}
