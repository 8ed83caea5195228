/*
 * Builds the dimension-line scene drawn beside a stress/strain cut of a reinforced cross-section,
 * and resolves strains, stresses, stored check-point results and the plane deformation to use for
 * a requested type. CreateSceneStressStrainDimLines gathers chains of points along the section's
 * vertical axis: an optional flange segment, chains passed in by the caller, and one chain built
 * from the cut points of the outer-boundary components. It rotates them by the local coordinate
 * system angle and hands them to DimensionPresenter. The model-level GetPlaneDeformationToAccType
 * picks the first outer-boundary component and delegates to the component-level overload, which
 * calls SnapPlaneRotation for the TotalPlane case.
 */
using CI.Common;
using GALVENO.Concrete.Results;
using CI.Geometry2D;
using CI.SceneDrw2D;
using CI.GiCL2D;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class StressStrainCutPresenter
    {
        /// <summary>
        /// Returns null when dimension lines are switched off in the setup, when the section, model
        /// or plane is null, or when no cross-section can be resolved. Otherwise it returns a scene
        /// that may be empty if no point chains were collected.
        /// </summary>
        public static Scene2D CreateSceneStressStrainDimLines(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, PlaneDeformation planeDef, double dD, SetupPresenter setupPresent, double lcsRotation, IList<Point[]> addVertDimPoints = null)
        {
            if (!setupPresent.ActivateStressStrainDimLines || reinfSection == null || reinfSectModel == null || planeDef == null)
                return null;

            var res = new Scene2D();

            bool flipSectToNewElasticLine = true;
            // Matrix.Rotate takes degrees, so the plane rotation in radians is multiplied by 180/π
            // before each rotation below.
            double rot = GetPlaneDeformationRot(planeDef);
            var rotationElasticLine = new Matrix();
            rotationElasticLine.Rotate(-rot * 180 / Math.PI);
            var rotationSection = new Matrix();
            // flipSectToNewElasticLine is fixed to true, so rotationSection rotates by 0 and
            // leaves every point unchanged.
            rotationSection.Rotate((flipSectToNewElasticLine? 0 : rot) * 180 / Math.PI);

            ICrossSection crossSection = reinfSectModel != null ?
                                         ReinfSectionModelPresenter.GetCrossSectionOfCompositeReinfSectionModel(reinfSectModel, reinfSection) :
                                         ReinfSectionPresenter.GetCrossSectionOfReinfSection(reinfSection);

            if (crossSection == null)
                return null;

            // The bounding rectangle is taken for the section rotated by the plane angle, and it
            // supplies the limits of the flange segment below.
            Rect2D boundingRect = CrossSectionPresenter.GetBoundingRectOfCrossSection(crossSection, rot, -1);

            var verticalLines = new List<Point[]>();

            // The flange segment is only built behind this fuzzy test on dD and only when the
            // section has at least one flange section.
            if (!MathUtilities.EqualFuzzy(dD, 1e-9))
            {
                if (reinfSection.GetFlangeSections().Count() > 0)
                {
                    Point fsPosition = FindExtremePoint(reinfSectModel, planeDef);

                    if (!MathUtilities.EqualFuzzy(fsPosition.X, 1e-9))
                    {
                        if (!MathUtilities.EqualFuzzy(fsPosition.Y, 1e-9))
                        {
                            Point fsPositionTransformed = MiscUtilities.TransformPoint(ref rotationElasticLine, fsPosition);
                            // transform is true when the extreme point, rotated by -rot, lands on
                            // the elastic line (Y within 1e-10 of 0). The segment then spans
                            // boundingRect.Right to Right + dD; otherwise it spans Top - dD to
                            // Top, in both cases at x = 0.
                            bool transform = Math.Abs(fsPositionTransformed.Y - 0) < 1e-10;

                            Point[] flangeDimLines = new Point[]
                            {
                                MiscUtilities.TransformPoint(ref rotationSection, new Point(0, transform? boundingRect.Right : boundingRect.Top - dD)),
                                MiscUtilities.TransformPoint(ref rotationSection, new Point(0, transform? boundingRect.Right + dD : boundingRect.Top))
                            };
                            verticalLines.Add(flangeDimLines);
                        }
                    }
                }
            }

            if (addVertDimPoints != null && addVertDimPoints.Count() > 0)
            {
                foreach (var points in addVertDimPoints)
                    verticalLines.Add(points);
            }

            var allPoints = new List<Point>();
            double firstY = double.NaN;
            double lastY = double.NaN;
            // Only outer-boundary components take part. Each contributes its first and last cut
            // point to the overall range and, when GetCutPoints returns three points, its middle
            // point.
            foreach (ISectCompModel component in reinfSectModel.Where(x => x.IsOuterBoundary))
            {
                if (component == null)
                    continue;

                Point[] pointsOfStressStrain = GetCutPoints(component, planeDef);

                if (pointsOfStressStrain == null)
                    continue;

                if (pointsOfStressStrain.Length == 3)
                {
                    // The middle points are compared with exact equality, so a middle point shared
                    // by two components is listed once. They keep the order in which components
                    // are visited and are not sorted.
                    if (!allPoints.Any(x => x == pointsOfStressStrain[1]))
                        allPoints.Add(pointsOfStressStrain[1]);
                }

                // firstY takes the smallest first-point Y and lastY the largest last-point Y. For
                // example, components cut over [-100, 0] and [0, 50] give firstY = -100 and lastY
                // = 50.
                firstY = double.IsNaN(firstY) ? pointsOfStressStrain.FirstOrDefault().Y : Math.Min(firstY, pointsOfStressStrain.FirstOrDefault().Y);
                lastY = double.IsNaN(lastY) ? pointsOfStressStrain.LastOrDefault().Y : Math.Max(lastY, pointsOfStressStrain.LastOrDefault().Y);
            }

            if (!double.IsNaN(firstY) && !double.IsNaN(lastY))
            {
                // The chain is firstY, each distinct middle Y, then lastY, all placed at x = 0.
                // With one shared middle point at 0, this gives three points and two dimension
                // segments.
                Point[] pts = new Point[allPoints.Count + 2];
                pts[0] = MiscUtilities.TransformPoint(ref rotationSection, new Point(0, firstY));

                int c = 1;
                foreach (Point pt0 in allPoints)
                {
                    pts[c] = MiscUtilities.TransformPoint(ref rotationSection, new Point(0, pt0.Y));
                    c++;
                }

                pts[c] = MiscUtilities.TransformPoint(ref rotationSection, new Point(0, lastY));
                verticalLines.Add(pts);
            }

            Matrix rotationMatLCS = new Matrix();
            rotationMatLCS.Rotate(lcsRotation * 180 / Math.PI);

            double vertLinesAngle;
            if (verticalLines.Count() > 0)
            {
                var verticalLinesTransformed = new Point[verticalLines.Count()][];

                // When the plane is unrotated or the setup asks for the local system vertical-up,
                // the points are only rotated by lcsRotation and dimensioned at 90.
                if (MathUtilities.EqualFuzzy(rot, 0, 1E-10) || setupPresent.LCSVerticalUp)
                {
                    foreach (Point[] pts in verticalLines)
                    {
                        // IndexOf on an array of points finds the first entry with the same
                        // reference, which gives the slot in verticalLinesTransformed for this
                        // chain.
                        int index = verticalLines.IndexOf(pts);
                        verticalLinesTransformed[index] = new Point[pts.Length];
                        for (int i = 0; i < pts.Length; i++)
                            verticalLinesTransformed[index][i] = MiscUtilities.TransformPoint(ref rotationMatLCS, pts[i]);
                    }

                    vertLinesAngle = 90;

                    // The dimension offset point sits 0.03 to the right of the first point of the
                    // first chain, so that chain must hold at least one point.
                    Point pointOnAngle = new Point(verticalLinesTransformed[0][0].X + 0.03, verticalLinesTransformed[0][0].Y);

                    DimensionPresenter.CreateDimension(verticalLinesTransformed, pointOnAngle, vertLinesAngle, res, ScreenPresenter.GetArrowHeadType(setupPresent.SelectedArrowType), null, 0, null, false);
                }
                else
                {
                    for (int k = 0; k < verticalLines.Count(); k++)
                    {
                        Point[] pointsOfLine = verticalLines[k];
                        verticalLinesTransformed[k] = new Point[pointsOfLine.Length];
                        for (int i = 0; i < pointsOfLine.Length; i++)
                            verticalLinesTransformed[k][i] = MiscUtilities.TransformPoint(ref rotationMatLCS, new Point(-pointsOfLine[i].Y, -pointsOfLine[i].X));
                    }

                    vertLinesAngle = 180;

                    var dimScene = new Scene2D();
                    DimensionPresenter.CreateDimension(verticalLinesTransformed, verticalLinesTransformed[0][0], vertLinesAngle, dimScene, ScreenPresenter.GetArrowHeadType(setupPresent.SelectedArrowType), null, 0, null, false);

                    vertLinesAngle = 270;

                    // The separate dimension scene is merged into the result with angle argument
                    // 270 at the default origin.
                    res.AddScene(dimScene, 1, vertLinesAngle, default(Point), "", null, "");
                }
            }

            return res;
        }

        /// <summary>
        /// On null input it returns false and both outputs stay 0. Otherwise strain is read from
        /// the plane at the point, and stress is obtained from the component for that strain.
        /// </summary>
        public static bool GetStressStrainInPoint(ISectCompModel component, PlaneDeformation planeDef, IdaComPoint2D point, out double strain, out double stress)
        {
            strain = 0;
            stress = 0;

            if (component == null || planeDef == null)
                return false;

            strain = planeDef.GetStrainAt(component, point);
            stress = component.GetStress(strain);

            return true;
        }

        /// <summary>
        /// Works like the overload above, except that the strain comes from GetStrainAccType, which
        /// also receives the plane deformation type and the component results.
        /// </summary>
        public static bool GetStressStrainInPoint(ISectCompModel component, PlaneDeformation planeDef, IdaComPoint2D point, PlaneDeformationType planeDefType, IList<IResultComponentBase> componentResults, out double strain, out double stress)
        {
            strain = 0;
            stress = 0;

            if (component == null || planeDef == null)
                return false;

            strain = GetStrainAccType(component, planeDef, point, planeDefType, componentResults);
            stress = component.GetStress(strain);

            return true;
        }

        /// <summary>
        /// Returns the first stored check point of this component whose position matches the
        /// converted point within 1e-9. It returns null when there are no results or no match.
        /// Polygon results test each of their points, while reinforcement and tendon results test
        /// their single check point.
        /// </summary>
        public static object FindResultInPoint(ISectCompModel component, Point point, IList<IResultComponentBase> componentResults)
        {
            if (componentResults == null)
                return null;

            foreach (var result in componentResults)
            {
                if (result.SectCompModelId == component.Id)
                {
                    if (result is ResultPolygonComponent)
                    {
                        foreach (IResultCheckPoint checkPoint in (result as ResultPolygonComponent).Points)
                        {
                            if (MiscUtilities.EqualFuzzy(checkPoint.Point, point.FromMmToSectCoorNewPoint2D(), 1e-9))
                                return checkPoint;
                        }
                    }
                    else if (result is ResultReinforcementComponent)
                    {
                        if (MiscUtilities.EqualFuzzy((result as ResultReinforcementComponent).CheckPoint.Point, point.FromMmToSectCoorNewPoint2D(), 1e-9))
                            return (result as ResultReinforcementComponent).CheckPoint;
                    }
                    else if (result is ResultTendonComponent)
                    {
                        if (MiscUtilities.EqualFuzzy((result as ResultTendonComponent).CheckPoint.Point, point.FromMmToSectCoorNewPoint2D(), 1e-9))
                            return (result as ResultTendonComponent).CheckPoint;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Total returns planeDefRes unchanged. InitialsPlane returns a clone of the plane from
        /// FindResultPolygon. TotalPlane snaps clones of that plane and of planeDefRes and adds
        /// them. If no such plane is found, or the type is any other value, planeDefRes is
        /// returned.
        /// </summary>
        public static PlaneDeformation GetPlaneDeformationToAccType(PlaneDeformationType planeDefType, PlaneDeformation planeDefRes, ISectCompModel component, IList<IResultComponentBase> componentResults)
        {
            PlaneDeformation newPlaneDef = null;
            if (planeDefType == PlaneDeformationType.Total)
            {
                newPlaneDef = planeDefRes;
            }
            else if (planeDefType == PlaneDeformationType.InitialsPlane || planeDefType == PlaneDeformationType.TotalPlane)
            {
                PlaneDeformation planeDefInitial = FindResultPolygon(component, componentResults);
                if (planeDefInitial != null)
                {
                    // The snapping and Add act on clones, not on planeDefInitial and planeDefRes
                    // themselves.
                    newPlaneDef = planeDefInitial.Clone() as PlaneDeformation;
                    if (planeDefType == PlaneDeformationType.TotalPlane)
                    {
                        SnapPlaneRotation(newPlaneDef);
                        PlaneDeformation newPlaneDefRes = planeDefRes.Clone() as PlaneDeformation;
                        SnapPlaneRotation(newPlaneDefRes);
                        newPlaneDef.Add(newPlaneDefRes);
                    }

                    return newPlaneDef;
                }
            }

            return planeDefRes;
        }

        /// <summary>
        /// Zeroes at most one angle per call. The plane rotation is checked first, and AngleXAxis
        /// is only examined when the rotation is not near 0 or π.
        /// </summary>
        private static void SnapPlaneRotation(PlaneDeformation newPlaneDef)
        {
            double angle = Math.Abs(MathUtilities.NormalizeAnglueMinusPiPi(GetPlaneDeformationRot(newPlaneDef)));
            // This is the angle's distance to π. Together with the angle itself, it gives the
            // distance to the nearer of 0 and π. For example, 3.135 gives about 0.0066, which is
            // under 0.01 rad, so AngleYAxis is set to 0.
            double minAngle = (Math.PI > angle) ? Math.PI - angle : angle - Math.PI;
            angle = Math.Min(angle, minAngle);
            if (angle < 0.01)
            {
                newPlaneDef.AngleYAxis = 0;
            }
            else
            {
                // The same distance-to-0-or-π test is applied to AngleXAxis with the same 0.01 rad
                // threshold.
                angle = Math.Abs(MathUtilities.NormalizeAnglueMinusPiPi(newPlaneDef.AngleXAxis));
                minAngle = (Math.PI > angle) ? Math.PI - angle : angle - Math.PI;
                angle = Math.Min(angle, minAngle);
                if (angle < 0.01)
                    newPlaneDef.AngleXAxis = 0;
            }
        }

        public static PlaneDeformation GetPlaneDeformationToAccType(IReinforcedSectModel reinfSectModel, PlaneDeformationType planeDefType, PlaneDeformation planeDefRes, IList<IResultComponentBase> componentResults)
        {
            // With no component results this returns a newly constructed PlaneDeformation rather
            // than planeDefRes.
            if (componentResults == null)
                return new PlaneDeformation();

            // Only the first outer-boundary component is used to look up the stored plane. If
            // there is none, planeDefRes is returned.
            ISectCompModel component = reinfSectModel.FirstOrDefault(x => x.IsOuterBoundary);
            if (component != null)
                return GetPlaneDeformationToAccType(planeDefType, planeDefRes, component, componentResults);
            else
                return planeDefRes;
        }
    }
}
