using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The concrete covers of a section's edges.
	/// </summary>
	public interface ICssCovers
	{
		IList<ICssEdgeCover> Covers { get; }

		/// <summary>
		/// The cover of a component's edge on its outline; where the edge has no cover of its own,
		/// the section's default (the entry of component -1, edge -1); 0 where neither is stored.
		/// </summary>
		/// <param name="idCss">The component's id (-1: the default cover).</param>
		/// <param name="indexEdge">The edge's index in the component's outline (-1: the default cover).</param>
		double GetCssEdgeCover(int idCss = -1, int indexEdge = -1);
	}
}
