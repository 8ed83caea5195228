/*
 * Draws a strain diagram for a polygonal concrete component into a 2D scene. Each polygon edge
 * qualifies if it touches the reference computed by the concrete calculation, or every edge does
 * when the section is treated as undeformed. A qualifying edge is trimmed, or split where an
 * endpoint lies at distance scaleX, and then sampled about every 0.1 units. Each sample's strain
 * from GeometryMath.GetResultsFor is scaled and plotted against its twice-rotated vertical
 * coordinate, with a hatch line from the zero axis. The samples fill two point lists, drawn at the
 * end as a filled figure and an outlined figure.
 */
using System;
using System.Linq;
using CI.Common;
using GALVENO.Concrete.Results;
using CI.Geometry;
using CI.Math;
using GALVENO.ReinforcedSection;
using CI.SceneDrw2D;
using CI.SceneDrw2D.Geometry2D;
using CI.SceneDrw2D.TextAnnotations;
using GALVENO.GeomItemPresentation;
using System.Collections.Generic;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.UI.Services.Concrete.ReinfSectPresenter;
using System.Windows;
using System.Windows.Media;
using APoint3D = System.Windows.Media.Media3D.Point3D;
using APoint = System.Windows.Point;
using ARotation3D = System.Windows.Media.Media3D.Rotation3D;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class StressStrainCutPresenter
    {
        /// <summary>
        /// angle and x are radians, converted to degrees for the two rotations; y scales the strain
        /// into the horizontal plot coordinate; color sets the pen for the main figure and its
        /// hatch lines.
        /// </summary>
        static void drawStressStrainLine(
            IReinforcedSectModel origReinfSctModel,
            IReinforcedSectModel defReinfSctModel,
            ISectCompModel compModel,
            PlaneDeformation initPlane,
            IList<IResultComponentBase> resultsComponents,
            PlaneDeformationType planeDeformationType,
            double x,
            double y,
            System.Windows.Media.Color color,
            Scene2D scene,
            double angle)
        {
            var concCalc = Base.Calculations.ConcCalcFactory.CreateConcreteCalculation(planeDeformationType, initPlane, compModel, resultsComponents);

            // Without a calculation there is no reference for the edge distances, so the method
            // returns before drawing anything, including both figures.
            if (concCalc == null) return;

            var mat = new Matrix();
            // Matrix.RotateAt expects degrees, so angle π/2 becomes a 90 degree rotation about the
            // origin.
            mat.RotateAt(angle * 180 / System.Math.PI, 0, 0);
            var hasUndf = planeDeformationType == PlaneDeformationType.InitialsPlane || (planeDeformationType == PlaneDeformationType.Undeformed && Services.Math.GeometryMath.IsUndeformed(origReinfSctModel, resultsComponents));
            
            var mat2 = new Matrix();
            // Applied after mat, so the plotted vertical coordinate comes from the sample turned
            // by angle and then back by x.
            mat2.RotateAt(-x * 180 / System.Math.PI, 0, 0);

            var pen = SceneDrw2DFactory.SceneDrw2DFactory.CreatePen(color, 0);
            var penConc = SceneDrw2DFactory.SceneDrw2DFactory.CreatePen(DrawingCommon.GetMainColor(), 0);

            var coordsConc = SceneDrw2DFactory.SceneDrw2DFactory.CreatePoints();
            var coordsConc2 = SceneDrw2DFactory.SceneDrw2DFactory.CreatePoints();

            double scaleX = 1;
            double scaleY = 1;

            // scaleX is the second distance level at which an edge is split into the second
            // figure.
            SectModelComponentServices.GetConcreteScaleFactor(compModel, out scaleX, out scaleY);
            int incr = 1;
            // Walks consecutive vertex pairs (incr-1, incr), so a polygon with k points yields k-1
            // edges.
            while (incr < (compModel as ModelPolygonComponent).Points.Count())
            {
                var p1 = (compModel as ModelPolygonComponent).Points.ElementAt(incr-1);
                var p2 = (compModel as ModelPolygonComponent).Points.ElementAt(incr);

                // The distances are compared with zero and scaleX, and their absolute values drive
                // the interpolations below.
                var dist1 = Geometry.DistanceToRect(compModel, concCalc, p1.Project());
                var dist2 = Geometry.DistanceToRect(compModel, concCalc, p2.Project());

                // An edge qualifies when either endpoint lies on the reference within 1e-10, or in
                // the undeformed case.
                if ((Tolerance.IsEqual(dist1, 0, 1e-10) || Tolerance.IsEqual(dist2, 0, 1e-10)) || hasUndf)
                {
                    if (Tolerance.IsZero(System.Math.Abs(dist1) + System.Math.Abs(dist2), 1e-09) == false)
                    {
                        if ((Tolerance.IsNotEqual(dist1, 0, 1e-10) || Tolerance.IsNotEqual(dist2, 0, 1e-10)) == true)
                        {
                            if (!hasUndf)
                            {
                                // The interpolated point lies at fraction
                                // |dist1|/(|dist1|+|dist2|) from p1. With dist2 zero the fraction
                                // is 1, so p1 is moved onto p2; with dist1 zero it is 0, so p2 is
                                // moved onto p1.
                                double extrapY = ((p2.Y - p1.Y) / (System.Math.Abs(dist1) + System.Math.Abs(dist2))) * System.Math.Abs(dist1) + p1.Y;
                                double extrapX = ((p2.X - p1.X) / (System.Math.Abs(dist1) + System.Math.Abs(dist2))) * System.Math.Abs(dist1) + p1.X;

                                if (Tolerance.IsNotEqual(dist1, 0, 1e-10))
                                {
                                    p1 = new APoint(extrapX, extrapY);
                                }
                                else
                                {
                                    p2 = new APoint(extrapX, extrapY);
                                }
                            }
                        }
                        
                        APoint aux1 = new APoint(), aux2 = new APoint();
                        // The part of an edge next to an endpoint at distance scaleX goes into
                        // aux1–aux2 and is drawn into the second figure.
                        if ((Tolerance.IsEqual(dist1, scaleX, 1e-10) || Tolerance.IsEqual(dist2, scaleX, 1e-10)))
                        {
                            if ((Tolerance.IsEqual(dist1, scaleX, 1e-10) && Tolerance.IsEqual(dist2, scaleX, 1e-10)))
                            {
                                // Both endpoints at scaleX: the whole edge moves to aux, and p1
                                // and p2 become the same origin point so the first sampling loop
                                // is skipped.
                                aux1 = new APoint(p1.X, p1.Y);
                                aux2 = new APoint(p2.X, p2.Y);
                                p1 = new APoint();
                                p2 = new APoint();
                            }
                            else if (!Tolerance.IsZero(System.Math.Abs(dist1) + System.Math.Abs(dist2), 1e-09))
                            {
                                // The split point lies at fraction
                                // |dist1-scaleX|/(|dist1-scaleX|+|dist2-scaleX|) from p1; with
                                // dist1 equal to scaleX that fraction is 0, so the split point
                                // equals p1.
                                double extrapYaux = ((p2.Y - p1.Y) / (System.Math.Abs(dist1 - scaleX) + System.Math.Abs(dist2 - scaleX))) * System.Math.Abs(dist1 - scaleX) + p1.Y;
                                double extrapXaux = ((p2.X - p1.X) / (System.Math.Abs(dist1 - scaleX) + System.Math.Abs(dist2 - scaleX))) * System.Math.Abs(dist1 - scaleX) + p1.X;

                                if (Tolerance.IsEqual(dist1, scaleX, 1e-10))
                                {
                                    aux1 = new APoint(p1.X, p1.Y);
                                    aux2 = new APoint(extrapXaux, extrapYaux);

                                    p1 = new APoint(extrapXaux, extrapYaux);
                                }
                                else
                                {
                                    aux1 = new APoint(extrapXaux, extrapYaux);
                                    aux2 = new APoint(p2.X, p2.Y);
                                    p2 = new APoint(extrapXaux, extrapYaux);
                                }
                            }
                        }

                        // Zero-length segments are not sampled.
                        if (Tolerance.IsNotEqual((p1-p2).Length, 0, 1e-10))
                        {
                            // n intervals give n+1 samples covering both ends; a length of 0.35
                            // gives n = 4 and a step of 0.0875.
                            int n = ((int)((p1-p2).Length / 0.1)) + 1;

                            for (int stepInPath = 0; stepInPath <= n; stepInPath++)
                            {
                                var p = new APoint(p1.X + (((p2.X - p1.X) / n) * stepInPath), p1.Y + (((p2.Y - p1.Y) / n) * stepInPath));
                                double val = 0;
                                double strainAux = 0;
                                // Only the strain output is used for plotting.
                                GeometryMath.GetResultsFor(origReinfSctModel, defReinfSctModel, resultsComponents, compModel, initPlane, planeDeformationType, p, out val, out strainAux);
                                var pResult = mat.Transform(p);

                                var auxStrain = strainAux * y;
                                
                                var pConc = mat2.Transform(pResult);
                                // Strain is plotted horizontally and the rotated section position
                                // vertically.
                                APoint point = new APoint(auxStrain, pConc.Y);
                                coordsConc.Add(point);

                                // A hatch line joins the zero axis to each sample at the same
                                // height.
                                scene.AddLine(new APoint(0, pConc.Y), point, pen, null);
                            }
                        }

                        if (Tolerance.IsNotEqual((aux1 - aux2).Length, 0, 1e-10))
                        {
                            // Same sampling as above, for the part split off at scaleX, collected
                            // into coordsConc2 and drawn with the main colour pen.
                            int n = ((int)((aux1 - aux2).Length / 0.1)) + 1;
                            for (int stepInPath = 0; stepInPath <= n; stepInPath++)
                            {
                                var p = new APoint(aux1.X + (((aux2.X - aux1.X) / n) * stepInPath), aux1.Y + (((aux2.Y - aux1.Y) / n) * stepInPath));
                                double val = 0;
                                double strainAux = 0;
                                GeometryMath.GetResultsFor(origReinfSctModel, defReinfSctModel, resultsComponents, compModel, initPlane, planeDeformationType, p, out val, out strainAux);
                                var pResult = mat.Transform(p);

                                var auxStrain = strainAux * y;

                                var pConc = mat2.Transform(pResult);
                                APoint point = new APoint(auxStrain, pConc.Y);
                                coordsConc2.Add(point);

                                scene.AddLine(new APoint(0, pConc.Y), point, penConc, null);
                            }
                        }
                    }
                }

                incr++;
            }

            var brush = SceneDrw2DFactory.SceneDrw2DFactory.CreateSolidBrush(DrawingCommon.GetFillColor());
            // The samples from all edges, in traversal order, become one figure filled with the
            // fill colour and outlined in the caller's colour.
            scene.AddFigure(coordsConc.GetBPolyline(true), pen, brush);

            // The split-off samples are drawn as an outline only, with no brush.
            scene.AddFigure(coordsConc2.GetBPolyline(true), penConc);
        }

    }
}
