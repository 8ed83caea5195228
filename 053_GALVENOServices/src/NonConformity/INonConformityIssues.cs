using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// The issues that a validation or an import found, for one model item or for the whole model.
	/// </summary>
	public interface INonConformityIssues
	{
		/// <summary>Gets the model item the issues belong to (null for the whole model).</summary>
		IModelItem ModelItem { get; }

		/// <summary>Gets the issues found.</summary>
		List<INonConformityIssue> NonConformity { get; }

		/// <summary>Adds an issue.</summary>
		void AddNonConformityIssue(INonConformityIssue issue);
	}
}
