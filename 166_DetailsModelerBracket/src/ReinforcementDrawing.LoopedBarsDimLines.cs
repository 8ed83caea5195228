/*
 * Builds a 2D scene of dimension lines for a bracket's main looped reinforcement bars, in either
 * the vertical or the horizontal projection. It filters the bar shapes by group, turns bar
 * geometry and bracket sizes into rows of points, and passes each set of rows to AddDimensionLine
 * with a reference point and an angle. Null comes back when there are no looped bars, when the
 * horizontal view has no layer-0 bar, or when the projection is neither of the two handled.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Material.Concrete;
using CI.SceneDrw2D;
using CI.ServiceTypes.ReinforcedDetail;
using GALVENO.UI.Presentation2D.CrossSection;
using DetailsModeler.Bracket.Data;
using SyneLin.Services.Concrete.ReinforcedDetail;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace DetailsModeler.Bracket
{
    public static partial class ReinforcementDrawing
    {
        
        private static Scene2D MainReinfLoopedBarsDimLines(IDetailShapeBracket shape, IList<IDetailReinfShapeData> reinfShapes, Projection2D projection)
        {
            // Bars are matched to the looped group through the enum member's hash code, both here
            // and in the filter below.
            if (reinfShapes == null || !reinfShapes.Any(r => r.ReinfGroup == DataType.MainReinfLoops.GetHashCode()))
                return null;
            Scene2D scene2D = new Scene2D();
            DimensionPresenterSetup ps = new DimensionPresenterSetup();

            List<IDetailReinfShapeData> elements = reinfShapes.Where(r => r.ReinfGroup == DataType.MainReinfLoops.GetHashCode()).ToList();
            if (projection == Projection2D.Vertical)
            {
                // Row count is the highest layer index plus one, so layers 0 and 2 give three
                // rows, with row 1 left null. Max cannot fail here because the check above
                // guarantees at least one bar.
                int layers = (int)elements.Max(e => e.InxLayer) + 1;
                Point[][] dims = new Point[layers][];
                for (int i = 0; i < layers; i++)
                {
                    // Only the first bar of each layer is measured: from the origin, to the Y of
                    // its last segment's end, to the Y of its start.
                    IDetailReinfShapeData el = elements.Where(e => e.InxLayer == i).FirstOrDefault();
                    if (el != null)
                        dims[i] = new Point[] { new Point(), new Point(0, el.Geometry.Segments.LastOrDefault().EndPoint.Y), new Point(0, el.Geometry.StartPoint.Y) };
                }
                // The origin, where every row starts, is the reference point, and the 90 angle
                // draws a vertical chain.
                Base.CrossSection_Dimensions.AddDimensionLine(dims, new Point(), 90, scene2D, ps);
            }
            else if (projection == Projection2D.Horizontal)
            {
                IEnumerable<IDetailReinfShapeData> layer0 = elements.Where(e => e.InxLayer == 0);
                if (layer0 == null || layer0.Count() < 1)
                    return null;
                IDetailReinfShapeData firstInLayer0 = layer0.FirstOrDefault();
                if (firstInLayer0 == null)
                    return null;
                Point[][] dim0 = new Point[1][];
                // The horizontal chain runs along the bottom edge, so H = 400 puts it at Y = -200.
                double v = -shape.H / 2;
                // The row spans from -(T + Bt) to 0, and its two middle placeholders are replaced
                // next by the bar's left and right extents.
                dim0[0] = new Point[4] { new Point(-shape.T - shape.Bt, v), new Point(), new Point(), new Point(0, v) };
                dim0[0][1] = new Point(firstInLayer0.Geometry.BoundingRect.Left, v);
                dim0[0][2] = new Point(firstInLayer0.Geometry.BoundingRect.Right, v);
                // Angle 0 draws a horizontal chain measured from the row's leftmost point.
                Base.CrossSection_Dimensions.AddDimensionLine(dim0, dim0[0][0], 0, scene2D, ps);

                IDetailReinfShapeData layer1 = layer0.LastOrDefault();
                // The second row measures the last bar of layer 0. With three bars, the first and
                // third are dimensioned; with one bar, only one row is built.
                int count = layer0.Count() == 1 || layer1 == null ? 1 : 2;
                Point[][] dims = new Point[count][];
                // Each vertical row spans the full height from H/2 to -H/2, with the bar's plan
                // extents between.
                dims[0] = new Point[4] { new Point(0, shape.H / 2), new Point(), new Point(), new Point(0, -shape.H / 2) };
                dims[0][1] = new Point(0, firstInLayer0.GeometryInPlan.BoundingRect.Top);
                dims[0][2] = new Point(0, firstInLayer0.GeometryInPlan.BoundingRect.Bottom);
                if (count == 2)
                {
                    dims[1] = new Point[4] { new Point(0, shape.H / 2), new Point(), new Point(), new Point(0, -shape.H / 2) };
                    dims[1][1] = new Point(0, layer1.GeometryInPlan.BoundingRect.Top);
                    dims[1][2] = new Point(0, layer1.GeometryInPlan.BoundingRect.Bottom);
                }
                Base.CrossSection_Dimensions.AddDimensionLine(dims, dims[0][0], 90, scene2D, ps);

            }

            else
                return null;
            return scene2D;
        }

    }
}
