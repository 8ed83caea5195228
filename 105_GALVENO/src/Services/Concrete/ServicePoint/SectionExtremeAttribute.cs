using System.Collections.Generic;
using GALVENO.Analysis;

namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// The data each limit state's combination leaves on a section's extreme.
	/// </summary>
	public class SectionExtremeAttribute : ISectionExtremeAttribute
	{
		public IDictionary<CombinationType, ISectionExtremeAttributeCombi> CombinationAttr { get; } = new Dictionary<CombinationType, ISectionExtremeAttributeCombi>();
	}
}
