/*
 * Derives a scalar from a reinforced section's strains: the cut normal force is divided by the
 * spread between the lowest concrete strain and the highest strain found over its polygon
 * components. The strains come from the current plane deformation, from the per-component result
 * planes, or from both combined. Helper lookups match result entries to section components by Id
 * and return a polygon's result plane, or a tendon or reinforcement strain or stress. Two geometry
 * helpers scan polygon vertices: one finds the vertex with the largest relative height position,
 * the other finds the lowest and highest vertex in a rotated frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using CI.Geometry3D;
using CI.Presentation2D;
using System.Windows.Media;
using CI.BasicTypes;

using System.Windows;
using GALVENO.GeomItemPresentation;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Concrete.STModel;
using GALVENO.Services.Concrete.SectionModel.Properties;
using GALVENO.Services.Basic.Materials;
using GALVENO.ConcCalculations;
using GALVENO.Services.Concrete.STModel.Materials;
using GALVENO.Concrete.Results;
using GALVENO.Services.Concrete.ServicePoint.Results;
using CI.SceneDrw2D;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class StressStrainCutPresenter
    {
        private static double CalculateNeutralAxisCurvature(IReinforcedSectModel modelSect, PlaneDeformation currPlaneDef,
            IList<IResultComponentBase> listResComp, double cutNormForce)
        {
            // Returned unchanged when the strain spread is within 1e-9 of zero.
            double pedestal = 1000.0;
            double eps_min = 0.0;
            double eps_max = 0.0;
            // Only the out values are used further on; both start at 0, so eps_min is at most 0
            // and eps_max at least 0.
            bool slowlyLoaded = TryGetSectionStrains(modelSect, currPlaneDef, out eps_min, out eps_max);
            double eps_c_min, eps_den_min;
            CalcConcStrains.FindMinMaxConcreteInstant(modelSect, currPlaneDef, out eps_c_min,
                out eps_den_min, PlaneDeformationType.ResultPlane, listResComp);

            double eps_c_long_min, eps_den_long_min;
            bool longTerm = FindMinMaxLongTermConcreteInstant(modelSect, currPlaneDef, out eps_c_long_min,
                out eps_den_long_min, PlaneDeformationType.ResultPlane, listResComp);
            // Zero is returned only when all six strain extremes lie within 1e-9 of zero.
            if (eps_min.IsZero(1e-9))
            {
                if (eps_max.IsZero(1e-9) && eps_c_min.IsZero(1e-9))
                {
                    if (eps_den_min.IsZero(1e-9))
                    {
                        if (eps_c_long_min.IsZero(1e-9))
                        {
                            if (eps_den_long_min.IsZero(1e-9))
                            {
                                return 0.0;
                            }
                        }
                    }
                }
            }

            // Example: eps_min -0.002, eps_c_min -0.003 and eps_c_long_min -0.001 give denominator
            // -0.003; maxima 0.001, 0.0015 and 0.0005 give numerator 0.0015, so delta is 0.0045
            // and a cutNormForce of 9 yields 2000.
            double denominator = System.Math.Min(System.Math.Min(eps_min, eps_c_min), eps_c_long_min);
            double numerator = System.Math.Max(System.Math.Max(eps_max, eps_den_min), eps_den_long_min);
            double delta = (numerator - denominator);

            if (!(delta.IsZero(1e-09)))
            {
                pedestal = cutNormForce / delta;
            }
            return pedestal;
        }

        private static double CalculateCurvatureFromComponents(IReinforcedSectModel modelSect, IList<IResultComponentBase> listResComp,
            PlaneDeformation currPlaneDef, double cutNormForce)
        {
            // Returned unchanged when the strain spread is within 1e-9 of zero.
            double pedestal = 1000.0;
            double eps_c = 0.0;
            double eps_den = 0.0;


            // Only polygon components that have a matching polygon result contribute; the others
            // are skipped.
            foreach (var component in modelSect.SectComponents.Where(item => item is PolygonComponent))
            {
                PlaneDeformation planeDef = FindResultPolygon(component, listResComp);
                if (planeDef != null)
                {
                    double tempEpsC;
                    double tempEpsDen;
                    // Strains under the component's own result plane are folded into the running
                    // minimum and maximum first.
                    component.CalculateStresses(planeDef, out tempEpsC, out tempEpsDen, false);
                    eps_c = System.Math.Min(eps_c, tempEpsC);
                    eps_den = System.Math.Max(eps_den, tempEpsDen);
                    if (currPlaneDef != null)
                    {
                        // The result plane is cloned so that adding the current plane does not
                        // change the plane held by the result entry.
                        PlaneDeformation combinedPlane = planeDef.Clone() as PlaneDeformation;
                        combinedPlane.Add(currPlaneDef);
                        // Runs on the clone that has the current plane added.
                        component.CalculateStresses(combinedPlane, out tempEpsC, out tempEpsDen, false);
                        eps_c = System.Math.Min(eps_c, tempEpsC);
                        eps_den = System.Math.Max(eps_den, tempEpsDen);
                    }
                }
            }
            // Both accumulators start at 0, so when no polygon has a result they stay 0 and the
            // method returns 0.
            if (eps_c.IsZero(1e-9))
            {
                if (eps_den.IsZero(1e-9))
                {
                    return 0.0;
                }
            }

            // Example: eps_c -0.0035 and eps_den 0.002 give delta 0.0055; a cutNormForce of 110
            // then yields 20000.
            double denominator = (eps_c);
            double numerator = (eps_den);
            double delta = (numerator - denominator);

            if (!(delta.IsZero(1e-09)))
            {
                pedestal = cutNormForce / delta;
            }
            return pedestal;
        }

        private static PlaneDeformation FindResultPolygon(ISectCompModel comp, IList<IResultComponentBase> results)
        {
            // Null inputs give null, the same as finding no match.
            if (comp == null || results == null)
            {
                return null;
            }
            foreach (IResultComponentBase result in results)
            {
                // An entry with a matching Id that is not a polygon result is passed over and the
                // search goes on.
                if (result.ComponentId == comp.Id)
                {
                    if (result is ResultPolygonComponent)
                    {
                        return (result as ResultPolygonComponent).GetPlaneDeformation;
                    }
                }
            }
            return null;
        }

        private static double GetTendonOrReinforcementValue(ISectCompModel comp, IList<IResultComponentBase> results)
        {
            // Zero is the fallback for null inputs and for no usable match, so a real zero strain
            // looks the same.
            if (comp == null || results == null)
            {
                return 0.0;
            }
            foreach (IResultComponentBase result in results)
            {
                if (result.ComponentId == comp.Id)
                {
                    // The first entry with the component's Id that is a tendon or reinforcement
                    // result with a non-null strain-and-force record supplies its Epsilon.
                    if (result is ResultTendonComponent)
                    {
                        if ((result as ResultTendonComponent).GetStrainAndForce() != null)
                        {
                            return (result as ResultTendonComponent).GetStrainAndForce().Epsilon;
                        }
                    }
                    if (result is ResultReinforcementComponent)
                    {
                        if ((result as ResultReinforcementComponent).GetStrainAndForce() != null)
                        {
                            return (result as ResultReinforcementComponent).GetStrainAndForce().Epsilon;
                        }
                    }
                }
            }
            return 0.0;
        }

        private static double GetComponentResultValue(ISectCompModel comp, IList<IResultComponentBase> results)
        {
            // Works like GetTendonOrReinforcementValue but returns the Stress of the first usable
            // match, with 0 as the fallback.
            if (comp == null || results == null)
            {
                return 0.0;
            }
            foreach (IResultComponentBase result in results)
            {
                if (result.ComponentId == comp.Id)
                {
                    if (result is ResultTendonComponent && (result as ResultTendonComponent).GetStrainAndForce() != null)
                    {
                        return (result as ResultTendonComponent).GetStrainAndForce().Stress;
                    }
                    if (result is ResultReinforcementComponent && (result as ResultReinforcementComponent).GetStrainAndForce() != null)
                    {
                        return (result as ResultReinforcementComponent).GetStrainAndForce().Stress;
                    }
                }
            }
            return 0.0;
        }

        // определяем координаты стреняющейся грани
        private static Point FindExtremePoint(IReinforcedSectModel modelSect, PlaneDeformation planeDef)
        {
            // posMax starts at 0, so a vertex is taken only when its relative height position
            // exceeds 0 by more than 1e-10; if none does, the default point (0, 0) is returned.
            double posMax = 0.0;
            Point zeroX = new Point();
            IList<ISectCompModel> allPolygons = modelSect.SectComponents.Where(item => item is PolygonComponent).ToList();
            foreach (ISectCompModel currComp in allPolygons)
            {
                if (currComp != null)
                {
                    foreach (var pnt in (currComp as ModelPolygonComponent).GetAbsPolygonPoints())
                    {
                        double position = currComp.GetRelativeHeightPosition(planeDef, pnt.ToPoint3D());
                        // Because the comparison is strict, the first vertex that reaches the
                        // largest position is kept when later vertices tie with it.
                        if (position.IsGreaterThan(posMax, 1e-10))
                        {
                            posMax = position;
                            zeroX = pnt;
                        }
                    }
                }
            }
            return zeroX;
        }

        private static bool TryGetSectionStrains(IReinforcedSectModel modelSect, PlaneDeformation currPlaneDef, out double eps_c_min, out double eps_den_min)
        {
            // Starting both extremes at 0 keeps the minimum at most 0 and the maximum at least 0,
            // whatever the components return.
            eps_c_min = 0.0;
            eps_den_min = 0.0;
            IList<ISectCompModel> pieces = modelSect.SectComponents.Where(item => (item is PolygonComponent)).ToList();
            foreach (ISectCompModel component in pieces)
            {
                double tempEpsC;
                double tempEpsDen;
                component.CalculateStresses(currPlaneDef, out tempEpsC, out tempEpsDen, false);

                eps_c_min = System.Math.Min(eps_c_min, tempEpsC);
                eps_den_min = System.Math.Max(eps_den_min, tempEpsDen);
            }

            // Returns false only when both extremes are within 1e-9 of zero, which includes a
            // section with no polygon components.
            if (eps_c_min.IsZero(1e-09))
            {
                return !eps_den_min.IsZero(1e-09);
            }
            return true;
        }

        private static void ComputePolygonExtremes(ISectCompModel modelComp, PlaneDeformation currPlaneDef, double dAngle, out Point crossStart, out Point crossEnd)
        {

            // NaN in Y marks a point that is not set yet; with a null component both points stay
            // (0, NaN).
            crossEnd = new Point(0.0, Double.NaN);
            crossStart = new Point(0.0, Double.NaN);
            if (modelComp != null)
            {
                Matrix rotateMatrix = new System.Windows.Media.Matrix();
                // Matrix.Rotate takes degrees, so the radian angle is converted and negated; for
                // example, dAngle = π/2 rotates by -90 degrees.
                rotateMatrix.Rotate(-dAngle * 180 / System.Math.PI);
                foreach (Point currPoint in (modelComp as GALVENO.Services.Concrete.SectionModel.ModelPolygonComponent).GetAbsPolygonPoints())
                {
                    Point Great;
                    // The first vertex sets both points to the same value, so every later vertex
                    // is compared against real Y values.
                    if (Double.IsNaN(crossEnd.Y) || Double.IsNaN(crossStart.Y))
                    {
                        // X of each stored point is the relative height position under the plane,
                        // not a rotated coordinate; only Y comes from the rotated vertex.
                        double x = modelComp.GetRelativeHeightPosition(currPlaneDef, currPoint.ToPoint3D());
                        Great = rotateMatrix.Transform(currPoint);
                        crossEnd = new Point(x, Great.Y);
                        crossStart = new Point(x, Great.Y);
                    }
                    else
                    {
                        Great = rotateMatrix.Transform(currPoint);
                        // A point replaces crossStart when its Y is lower than the current one
                        // by more than 1e-6, so crossStart ends at the lowest point.
                        if (crossStart.Y.IsGreaterThan(Great.Y, 1E-06))
                        {
                            double _x = modelComp.GetRelativeHeightPosition(currPlaneDef, currPoint.ToPoint3D());
                            Great = rotateMatrix.Transform(currPoint);
                            crossStart = new Point(_x, Great.Y);
                        }
                        else if (Great.Y.IsGreaterThan(crossEnd.Y, 1E-06))
                        {
                            // A vertex higher than crossEnd by more than 1e-6 replaces it, so
                            // crossEnd ends at the highest vertex; since a vertex lower than
                            // crossStart cannot also be higher than crossEnd, the else branch
                            // loses no update.
                            double _x = modelComp.GetRelativeHeightPosition(currPlaneDef, currPoint.ToPoint3D());
                            Great = rotateMatrix.Transform(currPoint);
                            crossEnd = new Point(_x, Great.Y);
                        }
                    }
                }
            }
        }
    }
}
