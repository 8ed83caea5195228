using System.Collections.Generic;
using GALVENO.Analysis;

namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// The data each limit state's combination leaves on a section's extreme.
	/// </summary>
	public interface ISectionExtremeAttribute
	{
		/// <summary>Gets the data of the combination of each limit state.</summary>
		IDictionary<CombinationType, ISectionExtremeAttributeCombi> CombinationAttr { get; }
	}
}
