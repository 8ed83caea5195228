using System.Collections.Generic;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The sections (or extremes of sections) chosen for a calculation.
	/// </summary>
	public interface ISectionSelection : IEnumerable<ISingleCheckSection>
	{
		/// <summary>Gets the chosen sections.</summary>
		IList<ISingleCheckSection> SelectedSections { get; }
	}
}
