using System.Collections.Generic;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// The results of a section and of each of its extremes (load cases).
	/// </summary>
	public interface IResultInSectionCaseProvider : IEnumerable<KeyValuePair<ISingleCheckSection, IResultInSectionProvider>>
	{
	}
}
