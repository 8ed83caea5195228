/*
 * Turns a single-contour 2D polyline into scene data by flattening each of its segments into
 * points. One helper rebuilds the contour as a straight-line polyline with both coordinates
 * negated and scaled. The other sends each flattened point to a 2D scene when a small probe point
 * beside it falls outside a given region. Both act only when the converted path holds exactly one
 * contour.
 */
using CI.Geometry2D;
using CI.GiCL2D;
using CI.GiCL3D;
using CI.Math;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes;
using CI.ServicesPresentTypes.Concrete.Ribbon3D;
using GALVENO.UI.Contracts;
using GALVENO.UI.Models;
using GALVENO.UI.Models.RibbonTabModels;
using GALVENO.UI.Services.Concrete.SectionModel;
using GALVENO.UI.Services.Concrete.SectionPresenter3d;
using GALVENO.UI.Services.Contracts;
using System;
using System.Linq;
using System.Windows;
using CI.BasicTypes;
using CI.Presentation2D.Concrete;
using CI.Geometry3D.Concrete;
using CI.Geometry3D;
using CI.ReinfSectAppl.Concrete;
using CI.ReinfSectAppl.Concrete.Validators;
using GALVENO.Services.Concrete.SectionModel;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public static partial class ReinfSectionPresenter3D
    {
        #region private methods

        private static IPolyLine2D ConvertPolyLineTo3DInGround(IPolyLine2D orig, double coeff)
        {
            var path = orig.AsGiCLPath(false);

            // Any other contour count, or a null path, gives a null result.
            if (path != null && path.Count() == 1)
            {
                var polyline = path.FirstOrDefault();
                if (polyline != null)
                {
                    var outPolyLine = PolyLine2D.Create();

                    Point ptRun;

                    // The start is mapped like every later point: x and y are negated and
                    // multiplied by coeff, and z stays 0. With coeff 0.001, (1000, -500) becomes
                    // (-1, 0.5).
                    outPolyLine.StartPoint = new Point3D(-polyline.Start().X * coeff, -polyline.Start().Y * coeff, 0).ToPoint();

                    ptRun = polyline.Start();
                    foreach (var seg in polyline)
                    {
                        foreach (var pt in seg.Flatten(ptRun))
                        {
                            outPolyLine.Segments.Add(new LineSegment2D(new Point3D(-pt.X * coeff, -pt.Y * coeff, 0)));
                        }
                        // Each segment is flattened from the previous segment's end, so ptRun must
                        // advance here.
                        ptRun = seg.End();
                    }

                    return outPolyLine;
                }
            }

            return null;
        }

        private static void PolyLineTo3DLines(IRegion2D region, IPolyLine2D orig, Scene2D scene)
        {
            PointInsideRegion2D pir = new PointInsideRegion2D(region);
            const double coeff = 1e-3;

            var path = orig.AsGiCLPath(false);

            if (path != null && path.Count() == 1)
            {
                var polyline = path.FirstOrDefault();
                if (polyline != null)
                {
                    Point ptRun = polyline.Start();
                    foreach (var seg in polyline)
                    {
                        foreach (var pt in seg.Flatten(ptRun))
                        {
                            // The probe point lies coeff away at a fixed angle, built from pt.Y
                            // for its X and pt.X for its Y.
                            Point pt1 = new Point(pt.Y - coeff * Math.Cos(0.3490658503988659), pt.X + coeff * Math.Sin(0.3490658503988659));

                            // Only points whose probe lies outside the region, within a 1e-12
                            // tolerance, are saved to the scene.
                            if (!pir.IsInside(pt1, 1e-12))
                            {
                                pt.SaveItemL3D(scene);
                            }
                        }
                        ptRun = seg.End();
                    }
                }
            }
        }
        #endregion
    }
}
