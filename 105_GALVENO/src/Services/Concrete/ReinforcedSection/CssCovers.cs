using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The covers of a section's edges.
	/// </summary>
	public class CssCovers : ICssCovers
	{
		public IList<ICssEdgeCover> Covers { get; } = new List<ICssEdgeCover>();
	}
}
