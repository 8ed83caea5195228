using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// An issue found on groups of model items that belong together (the items joined by it).
	/// </summary>
	public interface INonConformityIssueItems : INonConformityIssue
	{
		/// <summary>Gets the groups of items.</summary>
		IList<IList<IModelItem>> Items { get; }
	}
}
