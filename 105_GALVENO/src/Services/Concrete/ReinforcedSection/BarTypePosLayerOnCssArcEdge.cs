using System.Collections.Generic;
using System.Windows;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Bars spread evenly along one arced edge of a component's outline, from its begin to its end,
	/// at the edge cover (to the bars' surface) inside the edge.
	/// </summary>
	public class BarTypePosLayerOnCssArcEdge : IBarTypePos
	{
		public BarTypePosLayerOnCssArcEdge(int idComponent, int indexEdge, double edgeCover)
		{
			this.IdComponent = idComponent;
			this.IndexEdge = indexEdge;
			this.EdgeCover = edgeCover;
		}

		public int IdComponent { get; set; }

		/// <summary>Gets or sets the index of the edge (0-based) in the component's outline.</summary>
		public int IndexEdge { get; set; }

		public double EdgeCover { get; set; }

		/// <summary>Gets or sets the section whose component the edge belongs to (set by the bars' group).</summary>
		public IReinforcedSection Section { get; set; }

		/// <summary>Gets or sets the diameter of the layer's bars (set by the bars' group).</summary>
		public double BarDiameter { get; set; }

		/// <inheritdoc/>
		public IList<Point> GetBarPositions(int count)
		{
			return BarTypePosLayerOnCssEdgeInclCoverBase.LayOnEdge(this.Section, this.IdComponent, this.IndexEdge, this.EdgeCover + this.BarDiameter / 2.0, 0, 0, count);
		}
	}
}
