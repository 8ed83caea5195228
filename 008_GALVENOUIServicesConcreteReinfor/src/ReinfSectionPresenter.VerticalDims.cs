/*
 * Builds the geometry for vertical dimensioning and stirrup detail in a reinforced-section
 * drawing. Bar rows arrive as ReinfBarsProperty entries, each keyed by a height d and holding a
 * LocationLineList of points. Some methods turn these into a thinned set of stations or into one
 * dimension chain sorted from top to bottom; others merge rows whose points are contained in
 * another row, or add a rotated point to the row with the same height. The stirrup method depends
 * on the static detailedPictureSet and cssPresenter fields, and returns one scene block of filled
 * stirrup contours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using CI.Presentation2D;
using CI.Presentation2D.CrossSection;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Presentation.ReinforcedSection;
using GALVENO.Services.Types.ReinforcedSection;
using GALVENO.UI.GeomItemPresentation;
using SceneBBox = CI.SceneDrw2D.Scene2D.Utilities.BoundingBoxes;
using static CI.Geometry2D.Methods.Polygons2D;
using static CI.SceneDrw2D.Scene2D.Utilities.BoundingBoxes;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public static partial class ReinfSectionPresenter
    {
        /// <summary>
        /// Collects each distinct Y from every row's LocationLineList as a point at X = posX, then
        /// thins out points that lie too close together. Returns null for null or empty input, and
        /// when the only point left lies at Y ≈ 0.
        /// </summary>
        static Point[] CreateVerticalStationing(IEnumerable<ReinfBarsProperty> orderList, double posX, double height)
        {
            if (orderList == null) { return null; }
            if (orderList.Any() == false) { return null; }

            List<Point> positions = new List<Point>();
            foreach (var order in orderList)
            {
                foreach (var pt in order.LocationLineList)
                {
                    // The duplicate test compares only Y, because every stored point already has
                    // X = posX.
                    if (positions.Count(p => p.Y.Equals(pt.Y)) == 0)
                    {
                        positions.Add(new Point(posX, pt.Y));
                    }
                }
            }

            // Thinning follows list order, which is insertion order, not Y order. comparePT starts
            // at index Count-2, so the first point checked is at Count-3, and the last element is
            // never checked. A point closer than minDist to the last kept point is removed, unless
            // it has the lowest or highest Y, so both extreme stations always stay.
            if (positions.Count > 1)
            {
                double firstYPos = positions.OrderBy(p => p.Y).FirstOrDefault().Y;
                double lastYPos = positions.OrderBy(p => p.Y).LastOrDefault().Y;
                double minDist = Defs.Values.Mul(0.05, (height / 100.0));
                int i = positions.Count - 2;
                Point comparePT = positions[i];

                while (i > 0)
                {
                    i--;
                    bool remove = false;
                    // All points share X = posX, so this norm is simply the Y gap.
                    if ((positions[i] - comparePT).Norm() < minDist)
                    {
                        if ((!positions[i].Y.Equals(firstYPos, 1e-10)) &&
                            (!positions[i].Y.Equals(lastYPos, 1e-10)))
                        {
                            // old positions: remove!
                            remove = true;
                            positions.RemoveAt(i);
                        }
                    }
                    // After RemoveAt, comparePT is kept as it was. The next, earlier point is then
                    // measured against the same reference.
                    if (remove == false) { comparePT = positions[i]; }
                }
            }

            // A lone station at zero height counts as no stationing.
            if ((positions.Count > 0) && !((positions.Count == 1) && (positions[0].Y.IsApproximatelyZero(1e-9))))
            {
                return positions.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Mutates the caller's orderList. For each polygon it appends entries at its lowest and
        /// highest Y, and at 0 when addZero is set, unless a row with that d already exists. It
        /// then emits one chain of points at X = dimY.
        /// </summary>
        static Point[][] CreateVerticalDim(IList<ReinfBarsProperty> orderList, IList<IPolygon2D> polygons, double dimY, bool addZero)
        {
            if (orderList == null) { return null; }
            if (orderList.Count == 0) { return null; }

            if ((polygons != null) && (polygons.Count() > 0))
            {
                foreach (var poly in polygons)
                {
                    // Each polygon must actually be a List<Point>. An empty polygon yields
                    // default(Point), so its extremes become Y = 0.
                    double minZ = (poly as List<Point>).OrderBy(p => p.Y).FirstOrDefault().Y;
                    double maxZ = (poly as List<Point>).OrderBy(p => p.Y).LastOrDefault().Y;
                    // Polygon extremes are matched by exact equality of d, while the zero check
                    // below allows a 1e-6 tolerance.
                    if (orderList.Any(p => p.d.Equals(minZ)) == false) { orderList.Add(new ReinfBarsProperty(new Point(dimY, minZ))); }
                    if (orderList.Any(p => p.d.Equals(maxZ)) == false) { orderList.Add(new ReinfBarsProperty(new Point(dimY, maxZ))); }
                }
            }

            if (addZero)
            {
                if (orderList.Any(p => p.d.Equals(0.0, 1e-6)) == false) { orderList.Add(new ReinfBarsProperty(new Point(dimY, 0.0))); }
            }

            // The points are written in the descending order of tempZ.
            var tempZ = from d in orderList orderby d.d descending select d;
            // The jagged array has a single row, which is the single dimension chain.
            var dimZ = new Point[1][];
            dimZ[0] = new Point[tempZ.Count()];
            int i = 0;
            foreach (var order in tempZ)
            {
                dimZ[0][i++] = new Point(dimY, order.d);
            }

            return dimZ;
        }

        /// <summary>
        /// Removes redundant rows by comparing every pair. When one row's points are all found in
        /// another row, the row with fewer points has its list cleared; with equal counts, the
        /// earlier row is cleared. For example, with A {p1,p2} and B {p1,p2,p3}, A is cleared.
        /// Because buffer holds the same objects, the clearing is visible to the caller.
        /// </summary>
        static IEnumerable<ReinfBarsProperty> CompareHorizontalDimLines(IEnumerable<ReinfBarsProperty> lines)
        {
            List<ReinfBarsProperty> buffer = new List<ReinfBarsProperty>();

            foreach (var line in lines)
            {
                buffer.Add(line);
            }

            for (int o = 0; o < buffer.Count - 1; o++)
            {
                ReinfBarsProperty order = buffer[o];
                for (int p = o + 1; p < buffer.Count; p++)
                {
                    ReinfBarsProperty comp = buffer[p];
                    // Once a row has been cleared, this check skips it for every remaining
                    // comparison.
                    if (order.LocationLineList.Count() > 0)
                    {
                        if (comp.LocationLineList.Count() > 0)
                        {
                            if (CompareYDimLines(order, comp))
                            {
                                if (order.LocationLineList.Count() <= comp.LocationLineList.Count())
                                {
                                    order.LocationLineList.Clear();
                                }
                                else
                                {
                                    comp.LocationLineList.Clear();
                                }
                            }
                        }
                    }
                }
            }

            // Rows emptied above are removed back to front, so the indices still to be visited
            // stay valid.
            for (int q = buffer.Count() - 1; q >= 0; q--)
            {
                if (buffer[q].LocationLineList.Count() < 1) { buffer.RemoveAt(q); }
            }

            return buffer;
        }

        /// <summary>
        /// Subset test: returns true when every point of the shorter list has an exactly equal
        /// point in the longer one. An empty shorter list gives true.
        /// </summary>
        static bool CompareYDimLines(ReinfBarsProperty lineA, ReinfBarsProperty lineB)
        {
            if (lineA.LocationLineList.Count() <= lineB.LocationLineList.Count())
            {
                foreach (var pointA in lineA.LocationLineList)
                {
                    var compResult = lineB.LocationLineList.Count(pointB => pointA.Equals(pointB));
                    if (compResult == 0) { return false; }
                }
            }
            else
            {
                foreach (var pointB in lineB.LocationLineList)
                {
                    var compResult = lineA.LocationLineList.Count(pointA => pointB.Equals(pointA));
                    if (compResult == 0) { return false; }
                }
            }

            return true;
        }
        static void AddPositionInDimList(Point point, ref IList<ReinfBarsProperty> dimList, double rotation)
        {
            // The point is rotated first, so rows are grouped by height in the rotated frame.
            Point pointT = Math2D.RotatePoint(point, rotation);

            // Heights are matched exactly. A Y that differs only by rounding starts a new row.
            var compResult = dimList.FirstOrDefault(p => p.d.Equals(pointT.Y));
            if (compResult == null)
            {
                dimList.Add(new ReinfBarsProperty(pointT));
                return;
            }

            compResult.AddPoint(pointT);
        }

        /// <summary>
        /// Returns null when detailedPictureSet is false or no stirrup has a contour. Otherwise
        /// each stirrup contour is drawn with a pen as wide as the bar diameter and filled. A
        /// selected stirrup is drawn in red, and when CssEfficiency is also set its pen gets a
        /// separate highlight colour.
        /// </summary>
        static Scene2D StirrupsDetailedScenes(IReinforcedSection reinfSection, ReinfSectDrawingSetup drawingSetup, bool tagObject, object selObject)
        {
            if (detailedPictureSet == false) { return null; }

            IList<Scene2D> buffer = new List<Scene2D>();

            foreach (IOneStirrup reinf in reinfSection.Reinforcement.Stirrups)
            {
                IPolyLine2D poly = reinfSection.Reinforcement.StirrupContour(reinf, true);
                if (poly != null)
                {
                    Scene2D.Pen pen = null;
                    Color color = (selObject != null) && (selObject == reinf) ? Color.FromRgb(255, 0, 0) : Defs.Color2Ds.reinformentContourBar;
                    Color penColor = ((selObject != null) && (selObject == reinf) && drawingSetup.CssEfficiency ? Color.FromRgb(255, 210, 000) : color);
                    pen = new Scene2D.Pen(penColor, reinf.D);

                    Scene2D contourScene = new Scene2D();

                    contourScene.Add(Scene2D.COMMON_TAG.STRD_BORDER_INV_WIDTH);

                    if (cssPresenter != null)
                    {
                        // When the section boundary offset is non-zero, the contour is offset to
                        // match. If the region cannot be built, the unoffset contour is kept.
                        if (!cssPresenter.SectionBoundOffset.IsApproximatelyZero(1e-5))
                        {
                            IRegion2D reg = Regions2D.CreateRegion(poly.ToRegion(), cssPresenter.SectionBoundOffset);
                            if (reg != null)
                            {
                                poly = reg.OuterProfile;
                            }
                        }
                    }

                    // The stirrup is attached as the tag only when tagObject is set, so drawn
                    // elements can be traced back to it.
                    contourScene.Add(poly.ToScene(reinf.WidthFactor * reinf.D, false), pen, (tagObject ? reinf : null));

                    FILL.PolyLine2D(poly, contourScene, color);

                    buffer.Add(contourScene);
                }
            }
            if (buffer.Count < 1) { return null; }

            double dimZ = Defs.Lengths.dimValueOffset;

            Scene2D labelProfileScene = new Scene2D();
            // All contour scenes are inserted as one block at the default point in WCS
            // orientation, with Defs.Lengths.dimValueOffset passed as an argument.
            labelProfileScene.InsertBlock(buffer, 0.0, default(Point), dimZ, Scene2D.BlockInsertStack.Orientation.WCS, null);

            return labelProfileScene;
        }
    }

}
