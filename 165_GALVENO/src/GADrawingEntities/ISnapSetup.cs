/*
 * Declares which objects snapping targets and a per-curve point count.
 */
using CI.GraphicModel;

using PrideZa.BasicTypes;

namespace GALVENO.GADrawingEntities
{
    public interface ISnapSetup
    {
        SnapFilter SnapFilterObjects { get; set; }

        int PointOnCurveCount { get; set; }
    }
}
