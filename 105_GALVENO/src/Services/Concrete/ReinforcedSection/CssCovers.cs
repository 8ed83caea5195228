using System.Collections.CI.Common;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The covers of a section's edges, in an observable list that their editor listens to.
	/// </summary>
	public class CssCovers : ICssCovers
	{
		public IList<ICssEdgeCover> Covers { get; } = new ObservableList<ICssEdgeCover>();

		public double GetCssEdgeCover(int idCss = -1, int indexEdge = -1)
		{
			ICssEdgeCover cover = Find(idCss, indexEdge) ?? Find(-1, -1);
			return cover != null ? cover.Cover : 0.0;
		}

		private ICssEdgeCover Find(int idCss, int indexEdge)
		{
			return Covers.FirstOrDefault(c => c != null && c.IdCss == idCss && c.IndexEdge == indexEdge && c.IdOpening < 1);
		}
	}
}
