/*
 * Draws the cuts of a cross-section into a 2D scene. PresentCuts builds one gray sub-scene per cut
 * through PresentCut and inserts each as a block at the origin with scale 1 and no rotation. When
 * the selection is a cut, it then draws that cut again in red with hatching. PresentCut splits
 * each component along the cut line and keeps the pieces on the cut's side that touch the cut
 * point. It then draws a circled-cross mark and a dash-dot arrowed line spanning those pieces.
 */
using CI.Geometry2D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using CI.Mathematics;

namespace GALVENO.UI.Presentation2D
{
    public class CutPresenter
    {       
        public static void PresentCuts(ICrossSection crossSection, Scene2D scene, bool tagObject = true, object selObject = null)
        {
            foreach (ICssCut cut in crossSection.Cuts.Cuts)
            {
                string sceneName = string.Empty;
                // Unselected cuts get no hatching; sceneName comes back empty because PresentCut
                // never sets it to anything else.
                Scene2D scnCut = PresentCut(crossSection, cut, false, Colors.DarkGray, Colors.DarkGray, tagObject, out sceneName);
                if (scnCut != null)
                    scene.AddBlockInsert(scnCut, 1d, 0d, new Point(), sceneName);
            }
                      
            // The selected cut is inserted after all others, so it is drawn over its gray copy; a
            // selection that is not a cut adds nothing.
            if (selObject != null)
            {
                string sceneName = string.Empty;
                Scene2D CutScene = null;     

                if(selObject is ICssCut)
                    CutScene = PresentCut(crossSection, selObject as ICssCut, true, Colors.Red, Colors.DarkGray, tagObject, out sceneName);

                if (CutScene != null)
                    scene.AddBlockInsert(CutScene, 1d, 0d, new Point(), sceneName);
            }
        }


        public static Scene2D PresentCut(ICrossSection crossSection, ICssCut cut, bool selObject, Color color, Color colorBrush, bool tagObject, out string sceneName)
        {
            sceneName = string.Empty;
            Scene2D scene = new Scene2D();
            scene.DefaultPen = new Scene2D.Pen(color, 0);
            scene.DefaultBrush = new Scene2D.Brush(colorBrush);

            Point point = (Point)cut.Point;
            Vector vector = (Vector)cut.Direction;
            // Signed angle in degrees from the x-axis to the cut direction, used below to orient
            // the hatching.
            double angle = Vector.AngleBetween(new Vector(1, 0), vector);

            List<Point> points = new List<Point>();
            List<IRegion2D> geometry = new List<IRegion2D>();

            foreach (var component in crossSection.Components.Items)
            {
                // A fresh splitter per component, so results from one component never mix with
                // another's.
                var spliter = new Region2DSplitter();
                spliter.SplitClipper(component.Geometry, point, vector);

                IRegion2D[] res = null;
                // Any side other than Right takes the left-hand pieces.
                if (cut.Side == IntegrationSide.Right)
                    res = spliter.ResultRight;
                else
                    res = spliter.ResultLeft;

                if (res != null)
                {
                    foreach (var item in res)
                    {
                        bool add = false;
                        List<Point> bpoints = new List<Point>();                        

                        Point prevPoint = (Point)item.Outline.StartPoint;
                        foreach (var segment in item.Outline.Segments)
                        {
                            Point circlePoint = (Point)segment.EndPoint;
                            Point mPoint = prevPoint.MiddlePoint(circlePoint);

                            // Only boundary segments whose midpoint lies on the cut line
                            // (tolerance 1e-6) are collected, so only the edges running along the
                            // cut count.
                            PointRelatedToLine relation = GeomTools2D.PointToLine(ref mPoint, ref point, ref vector, 0.000001);
                            if (relation != PointRelatedToLine.Right && relation != PointRelatedToLine.Left)
                            {
                                // A piece is kept only if one of its on-line edges contains the
                                // cut point itself, so pieces that touch the line elsewhere are
                                // dropped even though their edges were gathered.
                                if (GeomTools2D.PointToAbscissa(ref point, ref prevPoint, ref circlePoint, 0.000001))
                                    add = true;

                                bpoints.Add(prevPoint);
                                bpoints.Add(circlePoint);
                            }
                            prevPoint = circlePoint;
                        }

                        if (add)
                        {
                            points.AddRange(bpoints);
                            geometry.Add(item);
                        }
                    }
                }
            }

            if (points.Count > 0)
            {
                // Orders the collected edge endpoints along the cut direction, so the first and
                // last points are the extremes of the cut.
                var sortedList = points.OrderBy(c => vector.X.Sign() * c.X).ThenBy(d => vector.Y.Sign() * d.Y);

                Point p1 = sortedList.FirstOrDefault();
                Point p2 = sortedList.LastOrDefault();
                // offsetVector is the negated direction, so pp1 is p1 moved by +vector and pp2 is
                // p2 moved by -vector.
                Point offsetVector = new Point() - vector;

                Point pp1 = new Point(p1.X - offsetVector.X, p1.Y - offsetVector.Y);
                Point pp2 = new Point(p2.X + offsetVector.X, p2.Y + offsetVector.Y);

                // Only a selected cut fills its pieces, with hatching tilted 45 degrees from the
                // cut angle.
                if (selObject)
                {                  
                    Scene2D.Pen sp = new Scene2D.Pen(colorBrush, 0);
                    Scene2D.HatchingBrush hb = new Scene2D.HatchingBrush(angle - 45, 0.02, Colors.Transparent, sp);

                    foreach (var item in geometry)
                        scene.AddRegion(ConvertorGeometry2DToPath2D.Convert(item.Outline), sp, hb);
                }


                object tag  = null;
                // The cut is attached as tag to the mark and line only when tagObject is set.
                if (tagObject)
                    tag = cut;

                Rect2D rect = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection, 0, crossSection.Id);

                Scene2D.Pen ps = new Scene2D.Pen(color, 0.002);
                // Dash length follows the smaller side of the cross-section boundary, e.g. a 0.4
                // by 0.2 boundary gives 0.01.
                ps.DashDot(Math.Min(rect.Height, rect.Width) / 20d, 0.5);

                scene.AddMark((Point)cut.Point, Scene2D.MarkShape.CrossInCircle, 0.03, color, tag);
                scene.AddLineMarked(pp1, pp2, null, Scene2D.CommonShape.ArrowOpen, 0.03, ps, tag);
            }

            // A scene is returned even when no piece touched the cut point, so callers always
            // receive a non-null, possibly empty scene.
            return scene;
        }
    }
}
