using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The concrete covers of a section's edges.
	/// </summary>
	public interface ICssCovers
	{
		IList<ICssEdgeCover> Covers { get; }
	}
}
