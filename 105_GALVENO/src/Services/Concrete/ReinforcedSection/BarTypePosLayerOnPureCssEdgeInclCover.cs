namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Bars spread evenly along one edge of a component's own (pure) outline, with the edge, left and right covers.
	/// </summary>
	public class BarTypePosLayerOnPureCssEdgeInclCover : BarTypePosLayerOnCssEdgeInclCoverBase
	{
		public BarTypePosLayerOnPureCssEdgeInclCover(int idComponent, int indexEdge, double edgeCover, double leftCover, double rightCover, bool hookBegin, bool hookEnd)
			: base(idComponent, indexEdge, edgeCover, leftCover, rightCover, hookBegin, hookEnd)
		{
		}
	}
}
