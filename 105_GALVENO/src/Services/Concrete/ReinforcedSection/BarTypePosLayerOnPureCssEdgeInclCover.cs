using System.Collections.Generic;
using System.Windows;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Bars spread evenly along one edge of a component's own (pure) outline, at the edge cover inside the
	/// edge and at the left and right covers from its begin and end; each cover is to the bars'
	/// surface.
	/// </summary>
	public class BarTypePosLayerOnPureCssEdgeInclCover : IBarTypePos
	{
		public BarTypePosLayerOnPureCssEdgeInclCover(int idComponent, int indexEdge, double edgeCover, double leftCover, double rightCover, bool hookBegin, bool hookEnd)
		{
			this.IdComponent = idComponent;
			this.IndexEdge = indexEdge;
			this.EdgeCover = edgeCover;
			this.LeftCover = leftCover;
			this.RightCover = rightCover;
			this.HookBegin = hookBegin;
			this.HookEnd = hookEnd;
		}

		public int IdComponent { get; set; }

		/// <summary>Gets or sets the index of the edge (0-based) in the component's outline.</summary>
		public int IndexEdge { get; set; }

		public double EdgeCover { get; set; }

		public double LeftCover { get; set; }

		public double RightCover { get; set; }

		public bool HookBegin { get; set; }

		public bool HookEnd { get; set; }

		/// <summary>Gets or sets the section whose component the edge belongs to (set by the bars' group).</summary>
		public IReinforcedSection Section { get; set; }

		/// <summary>Gets or sets the diameter of the layer's bars (set by the bars' group).</summary>
		public double BarDiameter { get; set; }

		/// <inheritdoc/>
		public IList<Point> GetBarPositions(int count)
		{
			double r = this.BarDiameter / 2.0;
			return BarTypePosLayerOnCssEdgeInclCover.LayOnEdge(this.Section, this.IdComponent, this.IndexEdge, this.EdgeCover + r, this.LeftCover + r, this.RightCover + r, count);
		}
	}
}
