using GALVENO.StructModel.Libraries.CrossSection;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using CI.Geometry2D;
using GALVENO.UI.Services.Concrete.DrawingUnit;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.UI.Services.DrawingUnit;
using GALVENO.Services.Concrete.Results;
using System.Linq;
using CI.Math;
using GALVENO.StructModel.Libraries.Materials.Concrete;
using CI.Geometry3D;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ShearPresenter
    {
        /// <summary>
        /// Get faces related to <paramref name="crossSection"/> and <paramref name="reinfSectModel"/>
        /// </summary>
        /// <param name="crossSection">The cross section</param>
        /// <param name="reinfSectModel">Ths reinforced section model</param>
        /// <returns>List of faces</returns>
        private static IList<IPolygon2D> getShearFaces(ICrossSection crossSection, IReinforcedSectModel reinfSectModel)
        {
            var res = new List<IPolygon2D>();

            foreach (var comp in crossSection.CrossSectionComponents)
            {
                // Only components that have a model in reinfSectModel are kept, matched by
                // reference, so equal but distinct component objects are skipped.
                if (!reinfSectModel.SectComponentModels.Any(m => ReferenceEquals(m.CrossSectionComponent, comp))) continue;

                IPolygon2D face = new Polygon2D();

                var pl = new PolyLine2DDiscretizator();
                pl.MinNbSegments=1;
                pl.MaxNbSegments=double.MaxValue;
                // Arcs and curves are split until the deviation is at most 5 drawing units. The
                // segment count has no upper limit.
                pl.MaxError=5;
                pl.Discretize(comp.Geometry,ref face, null);

                res.Add(face);
            }
           
            return res;
        }


 

        /// <summary>
        /// Get the width of the shear section
        /// </summary>
        /// <param name="crossSection">The cross section</param>
        /// <param name="alpha">The rotation <strong>in radians</strong></param>
        /// <param name="ptLeftDown">The left down point of the scene</param>
        /// <param name="ptRightUp">The right up point of the scene</param>
        private static bool getShearWidth(ICrossSection crossSection, double alpha, out Point ptLeftDown, out Point ptRightUp)
        {
            var toRotate = new Matrix();
            // WPF Matrix.Rotate takes degrees, so radians are converted. Rotating by -alpha puts
            // the requested direction on the x axis, so x extents measure the width. For alpha =
            // π/2 this is -90°.
            toRotate.Rotate(-alpha * 180 / System.Math.PI);

            var toUnRotate = new Matrix();
            toUnRotate.Rotate(alpha * 180 / System.Math.PI);

            ptLeftDown = new Point();
            ptRightUp = new Point();

            var faces = getShearFaces(crossSection, -1);
            if (faces != null)
            {
                double? xMin=null;
                double? xMax=null;

                foreach (var face in faces)
                {
                    // Get the point of the face which has minimum x value - in rotating workspace
                    var ptFaceLeft  =face.OrderBy(x => (x * toRotate).X).FirstOrDefault();
                    // Get the point of the face which has maximum x value - in rotating workspace
                    var ptFaceRight =face.OrderBy(x => (x * toRotate).X).LastOrDefault();
                    // The first face sets the bound and later faces only widen it.
                    if (xMin.HasValue)
                    {
                        var val=xMin.Value;
                        xMin = System.Math.Min(val,(ptFaceLeft*(toRotate)).X);
                    }
                    else
                    {
                        xMin  = (ptFaceLeft *(toRotate)).X;
                    }


                    if (xMax.HasValue)
                    {
                        var val = xMax.Value;
                        xMax = System.Math.Max(val, (ptFaceRight * (toRotate)).X);
                    }
                    else
                    {
                        xMax = (ptFaceRight * (toRotate)).X;
                    }
                    
                }
                // With no faces both bounds stay null. The out points remain (0,0) yet true is
                // still returned.
                if (xMin.HasValue)
                    if (xMax.HasValue)
                    {
                        // Both ends are scaled by 1.2 about x = 0 in the rotated frame, not about
                        // the section's midpoint. For xMin = -100 and xMax = 50 this gives -120
                        // and 60. Results are mapped back with the inverse rotation and y = 0.
                        ptLeftDown  = toUnRotate.Transform(new Point(xMin.Value*1.2,0));
                        ptRightUp   = toUnRotate.Transform(new Point(xMax.Value*1.2,0));                        
                    }
                return true;
            }

            return false;


        }



    }
}
