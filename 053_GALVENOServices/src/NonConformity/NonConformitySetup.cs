using System;
using System.Collections.Generic;

namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// A catalogue of issue kinds: the setups of the checks fill it with their issues in their
	/// constructors.
	/// </summary>
	public class NonConformitySetup : INonConformitySetup
	{
		protected Dictionary<Guid, INonConformityIssue> knownIssues = new Dictionary<Guid, INonConformityIssue>();

		/// <summary>Gets the issues of the catalogue.</summary>
		public IEnumerable<INonConformityIssue> Issues => this.knownIssues.Values;

		/// <summary>Adds an issue kind under the Guid of its non-conformity; a kind added again replaces the first.</summary>
		public void AddNonConformityIssue(INonConformityIssue issue)
		{
			this.knownIssues[issue.GetNonConformity().Purpose] = issue;
		}

		public INonConformityIssue GetNonConformityIssue(Guid purpose)
		{
			this.knownIssues.TryGetValue(purpose, out INonConformityIssue issue);
			return issue;
		}

		public INonConformityIssue Create(Guid purpose)
		{
			INonConformityIssue known = this.GetNonConformityIssue(purpose);
			if (known == null || known.GetType().GetConstructor(Type.EmptyTypes) == null)
			{
				return known;
			}

			return (INonConformityIssue)Activator.CreateInstance(known.GetType());
		}
	}
}
