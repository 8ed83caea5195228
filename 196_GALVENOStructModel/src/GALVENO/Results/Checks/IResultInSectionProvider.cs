using System;
using System.Collections.Generic;

namespace GALVENO.Results.Checks
{
	/// <summary>
	/// The results of the checks in one section of a concrete member: one result a kind of check,
	/// found by the type of the result.
	/// </summary>
	public interface IResultInSectionProvider : IEnumerable<IResultCheckBase>
	{
		/// <summary>Gets the result of the given type, or null if the section has none.</summary>
		IResultCheckBase GetResult(Type resultType);

		/// <summary>Sets the result of its type, replacing the one held before.</summary>
		void SetResult(IResultCheckBase result);
	}
}
