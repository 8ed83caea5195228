/*
 * Draws the strain-related parts of a reinforced-section result onto a Scene2D: a strain diagram
 * polyline, a material label for one matching strain state, and a filled, hatched section outline
 * with a rebar overlay. DrawStrainDiagram and DrawStrainLabel both first ask
 * ReinforcedSectionCalculator.determineCurvaturesAndPosition for the two curvatures, and they draw
 * nothing when that call fails. DrawCrossSectionHatch builds the outline's right edge from
 * DiscretizeCurve. It then uses that point list to set the length of each hatch line and to build
 * the rebar scene. The methods use no shared fields and only add items to the scene passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Common;
using CI.GiCL2D;
using GALVENO.Services.Concrete.SectionModel;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionModelPresenter
    {
        #region private methods

        private static void DrawStrainDiagram(ISectCompModel model, PlaneDeformation planeDeform, Scene2D scene2D,
            SetupPresenter setupPresenter, double setupFactor, double underlRatio, double maxMomentCurvature,
            int pixelBrightness, bool drawValues, bool drawSectPlaneDeformVal,
            Point posPointTopLeft, Point posPoint1, Point posPoint2, string[] sectionGeomItemIds, IPolygonReader polygonReader, object host)
        {
            #region correction

            // Minimum distance the line through posPoint1 and posPoint2 must keep from the
            // top-left point. When the Y-axis intersection of the rotated vector is below 0.05,
            // the line is moved by the shortfall; an intersection of 0.02 shifts it by -0.03.
            const double acceptedDisp = 0.05;
            Point xycurvatures = Geometry2DMath.rotateVector(posPoint1, posPoint2, posPointTopLeft);
            if (DoubleX.Less(Geometry2DMath.getIntersectionWithAxisY(xycurvatures, posPointTopLeft), acceptedDisp, 1e-10))
            {
                Point[] pnts = Geometry2DMath.calculateLineGeometry(posPoint1, posPoint2,
                    -(acceptedDisp -
                      Geometry2DMath.getIntersectionWithAxisY(xycurvatures, posPointTopLeft)));
                // The shifted points are used only when exactly two come back; otherwise the
                // original points are drawn unchanged.
                if (pnts != null && pnts.Length == 2)
                {
                    posPoint1 = pnts[0];
                    posPoint2 = pnts[1];
                }
            }

            #endregion

            double xCurv = 0, yCurv = 0;

            // The out order is yCurv before xCurv. A false result means no diagram is drawn at
            // all.
            if (!ReinforcedSectionCalculator.determineCurvaturesAndPosition(model, planeDeform,
                    Geometry2DMath.vectorPointsDistance(posPointTopLeft), out yCurv, out xCurv))
                return;

            string posDepth = Geometry2DMath.depthToPointName(xCurv, yCurv);

            // Set only when the Tangens option is on, yCurv fails the 1e-9 zero test, and both
            // curvatures match the reference values within their tolerances. It is passed on to
            // the polyline and also keeps beta at zero.
            bool tangensZero = setupPresenter.Tangens &&
                               !DoubleX.AbsLEq(yCurv, 1e-9) &&
                               DoubleX.AbsLEq(xCurv, maxMomentCurvature, 1e-3) &&
                               DoubleX.AbsLEq(yCurv, underlRatio, 1e-10);

            double beta = 0.0;
            if (drawSectPlaneDeformVal && !tangensZero)
            {
                // Converts the curvature-vector angle from radians to degrees, so pi/2 becomes 90.
                // Beta stays 0 when values are off or tangensZero is set.
                beta = Geometry2DMath.curvatureVectorAngle(planeDeform.CurvatureVector) * 180d / Math.PI;
            }

            scene2D.Add(GeometryPolygonPresentation.polyLineItem(posPointTopLeft, posPoint1, posPoint2,
                polygonReader, sectionGeomItemIds, posDepth, pixelBrightness, setupPresenter, setupFactor,
                setupPresenter.Settings, tangensZero, drawValues, beta, host,
                PresentationSettings.getInstance().DrawOptions), 1, 0, new Point(), posDepth, null, "");
        }


        private static void DrawStrainLabel(ISectCompModel model, PlaneDeformation planeDeform, Scene2D scene2D,
            SetupPresenter setupPresenter, double maxMomentCurvature, double epsCt, double epsCc, Point posPointTopLeft,
            object host)
        {
            double xCurv = 0, yCurv = 0;
            if (!ReinforcedSectionCalculator.determineCurvaturesAndPosition(model, planeDeform,
                    Geometry2DMath.vectorPointsDistance(posPointTopLeft), out yCurv, out xCurv))
                return;

            // This is the same yCurv test that prevents tangensZero in DrawStrainDiagram; when it
            // holds, no label is drawn.
            if (DoubleX.AbsLEq(yCurv, 1e-9))
                return;
            // A label is drawn only for the strain state whose curvatures match epsCc and epsCt
            // within the given tolerances.
            if (DoubleX.AbsLEq(xCurv, epsCc, 1e-3) && DoubleX.AbsLEq(yCurv, epsCt, 1e-10))
            {
                // The prefix keeps the label's scene key distinct from the diagram's key, which
                // uses the bare point name.
                string posDepth = string.Format(CultureInfo.CurrentCulture, "hSymbol{0}",
                    Geometry2DMath.depthToPointName(xCurv, yCurv));

                Scene2D item = (model.Component as StructModel.Libraries.CrossSection.ICssComponent).drawMaterialOnScene2D(
                    posPointTopLeft, setupPresenter, maxMomentCurvature, epsCc, posDepth, host);

                // The material drawing can come back null, in which case nothing is added.
                if (item != null)
                    scene2D.Add(item, 1, 0, new Point(), posDepth, null, "");
            }
        }

        private static void DrawCrossSectionHatch(ICrossSection csModel, Scene2D scene2D, SetupPresenter setupPresenter,
            double maxMomentCurvature, double epsCc)
        {
            #region section frame

            Rect rect = csModel.getSectionBounds(0d, -1);

            double fHeight = rect.Bottom - rect.Top;

            // Both offsets are passed as the full height, and DiscretizeCurve clamps them to a
            // sixth of the span. A section 0.6 high therefore gets straight runs of 0.1 at the top
            // and bottom.
            IList<Point> curvatures = DiscretizeCurve(rect.Top, rect.Bottom, fHeight, fHeight, epsCc,
                maxMomentCurvature);

            // The outline runs down the curved right edge, along the bottom to x = 0, up the left
            // edge and back to maxMomentCurvature at the top, which closes the filled shape.
            IPolyLine2D lres = new PolyLine2D();
            lres.StartPoint = Geometry2DMath.vectorPointsDistance(new Point(maxMomentCurvature, rect.Top));

            if (curvatures != null)
            {
                // Only curve points within the section's vertical range become segments.
                foreach (Point cp in curvatures.Where(p => p.Y >= rect.Top && p.Y <= rect.Bottom))
                    lres.Segments.Add(new LineSegment2D(cp));
            }
            else
            {
                lres.Segments.Add(new LineSegment2D(new Point(maxMomentCurvature, rect.Bottom)));
            }

            lres.Segments.Add(new LineSegment2D(new Point(0d, rect.Bottom)));
            lres.Segments.Add(new LineSegment2D(new Point(0d, rect.Top)));
            lres.Segments.Add(new LineSegment2D(new Point(maxMomentCurvature, rect.Top)));

            Path2D sectionPath = new Path2D(lres, false);

            Scene2D.Pen framePen = new Scene2D.Pen(Brushes.Black, 0);
            Scene2D.Pen hatchPen = new Scene2D.Pen(Brushes.Black, 0);
            hatchPen.DashLength = -0.003;
            Scene2D.Brush webBrush = new Scene2D.Brush(Brushes.WhiteSmoke);

            scene2D.add(sectionPath, framePen, webBrush, null);

            #endregion

            foreach (ICssComponent comp in csModel.getSectionUnderlayingTemplate().getCrossSectionComponents())
            {
                // Sets the angular step used to discretize the component's curve. When the
                // DoubleX.In test on the radius holds, the radius is converted from radians to
                // degrees; otherwise a fixed step of 15 is used.
                double Rd = DoubleX.In(comp.getCurvature().Radius, 0d, 1e-10) ? (comp.getCurvature().Radius / Math.PI) * 180 : 15;

                PolyLine2DDiscretizator creator = new PolyLine2DDiscretizator();
                creator.PointsAngleInDegrees = Rd;
                creator.MaxSegmentLength = double.MaxValue;
                creator.MinPointCount = 1;

                IPolygon2D points = new Polygon2D();
                creator.addComponentPolygon(comp.getCurvature().PolyLine, ref points, null);

                // Hatch lines are drawn only from points at or above the section bottom and on the
                // non-negative X side.
                Func<Point, bool> whereClause = p => p.Y <= rect.Bottom && p.X >= 0.0;

                foreach (Point p in points.Where(whereClause))
                {
                    // Each line runs from x = 0 to the curve's X at the point's height, so the
                    // hatching stops at the strain curve.
                    double curvPoint = (curvatures != null)
                        ? InterpolateY(curvatures, p.Y, maxMomentCurvature)
                        : maxMomentCurvature;

                    List<Point> intrs = Geometry2DMath.calculateLineIntersection(new Polygon2D(points as List<Point>), true, p,
                        new Vector(1, 0));

                    // A horizontal cast from the point sets the style. A hit at X >= 0 gives a
                    // dashed line, but only when the whole polygon lies at X >= 0. No such hit
                    // gives a solid frame-pen line. A hit on a polygon that reaches negative X
                    // draws nothing.
                    if (intrs != null && intrs.Count > 0 && intrs.Count(intr => intr.X >= 0) > 0)
                    {
                        if (!points.Any(v => v.X < 0))
                            scene2D.addLine(new Point(0, p.Y), new Point(curvPoint, p.Y), hatchPen, null);
                    }
                    else
                    {
                        scene2D.addLine(new Point(0, p.Y), new Point(curvPoint, p.Y), framePen, null);
                    }
                }
            }

            // The rebar overlay is built from the same outline and curve points, and it is skipped
            // when it comes back null.
            Scene2D rebarScene = BuildRebarScene(lres, curvatures, epsCc, setupPresenter);
            if (rebarScene != null)
                scene2D.Add(rebarScene, 1, 0, new Point(), "", null, "");
        }

        /// <summary>
        /// Returns the points of a stepped edge at X = pmaxMoment. It starts with a straight run of
        /// pmaxMomentOffset from pstart, then adds parabNumberSections sections, each with a bulge
        /// point and a return point, then ends with a straight run to pend. Both offsets are first
        /// clamped to a sixth of the span.
        /// </summary>
        private static IList<Point> DiscretizeCurve(double pstart, double pend, double pendOffset,
            double pmaxMomentOffset, double epsCc, double pmaxMoment)
        {
            List<Point> curvatures = new List<Point>();
            double length = pend - pstart;
            pendOffset = Math.Min(pendOffset, length / 6);

            pmaxMomentOffset = Math.Min(pmaxMomentOffset, length / 6);

            int parabNumberSections = 4;
            // With a span of 0.6 and both offsets at 0.1, this gives 0.4 / 4 = 0.1 per section.
            double parabSectLength = (length - pmaxMomentOffset - pendOffset) / parabNumberSections;

            // Each pass adds one section and recomputes the length, so the count only grows from
            // four while the DoubleX.In test against 0.1 holds.
            while (DoubleX.In(parabSectLength, 0.1, 1e-10))
            {
                parabNumberSections++;
                parabSectLength = (length - pmaxMomentOffset - pendOffset) / parabNumberSections;
            }

            // The bulge point sits xOffset to the right and yOffset down from the section start.
            // These equal L·sin(epsCc) and L·cos²(epsCc), so epsCc = 0 puts it straight down at
            // the next return point's height with no X shift.
            double xOffset = parabSectLength * Math.Cos(epsCc) * Math.Tan(epsCc);
            double yOffset = parabSectLength * Math.Cos(epsCc) * Math.Cos(epsCc);

            curvatures.Add(new Point(pmaxMoment, pstart));
            curvatures.Add(new Point(pmaxMoment, pstart + pmaxMomentOffset));


            int i = 0;

            double newYPos = pstart + pmaxMomentOffset;

            // After n sections the last return point lies at pend - pendOffset, and the final
            // point covers the remaining pendOffset. The list holds 2n + 3 points, which is 11 for
            // four sections.
            for (; i < parabNumberSections; i++)
            {
                curvatures.Add(new Point(pmaxMoment + xOffset, newYPos + yOffset));
                curvatures.Add(new Point(pmaxMoment, newYPos + parabSectLength));
                newYPos += parabSectLength;
            }

            curvatures.Add(new Point(pmaxMoment, pend));
            return curvatures;
        }

        #endregion
    }
}
