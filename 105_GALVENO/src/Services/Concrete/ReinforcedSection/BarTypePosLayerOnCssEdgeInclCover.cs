namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Bars spread evenly along one edge of a component's outline, with the edge, left and right covers.
	/// </summary>
	public class BarTypePosLayerOnCssEdgeInclCover : BarTypePosLayerOnCssEdgeInclCoverBase
	{
		public BarTypePosLayerOnCssEdgeInclCover(int idComponent, int indexEdge, double edgeCover, double leftCover, double rightCover, bool hookBegin, bool hookEnd)
			: base(idComponent, indexEdge, edgeCover, leftCover, rightCover, hookBegin, hookEnd)
		{
		}
	}
}
