using System;
using System.Collections.Generic;
using GALVENO.Services.Concrete.ServicePoint;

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

		/// <summary>
		/// The overall result of the section (105's ResOverallCheck) of the results held, only those
		/// of the checks the settings' calculation setup runs where bySetup is true; null where none is
		/// held.
		/// </summary>
		IResultCheckBase GetOverallResult(ResultProviderSettings settings, bool bySetup);
	}
}
