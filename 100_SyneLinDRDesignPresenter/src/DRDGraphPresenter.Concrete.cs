/*
 * Builds the stress–strain polygons and the point labels for the concrete diagrams, with
 * compression drawn as negative strain and negative stress. The power-law and linear builders
 * follow the same steps. GetMultiplicationCoeff gives the factor for a second, scaled curve.
 * AddDesignLine may put a tension branch (positive strain) at the start of the main polygon and
 * passes back its slope. The builder then adds the origin and the compressive points, finishes
 * both curves at the limit strain, and keys labels to chosen vertices. Both builders return null
 * when the peak strain or the design strength is zero.
 */
using GALVENO.Analysis;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.ServicesPresent2d;
using SyneLin.DRDesign.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRDGraphPresenter
    {
        #region Concrete part

        /// <summary>
        /// Create concrete diagram with parabolic branch
        /// </summary>
        private static IPolygon2D Create_PowerLawDiagramConcrete(ConcreteMaterialDiagramData desDataConcrete, double eps_c2, Tuple<double, double> strainLimits, double fck, double fcd, double nSeries, bool schematically, out IPolygon2D poly2, out IDictionary<Point, Tuple<string, string>> textData)
        {
            // Both out values are cleared first, so the early return leaves them null.
            textData = null;
            poly2 = null;

            // A zero peak strain would cause a division by zero in strain / eps_c2 below; a zero
            // strength would give a flat curve.
            if (Comparisons.AreEqual(eps_c2, 0, 1e-06) || Comparisons.AreEqual(fcd, 0, 1e-06))
            {
                return null;
            }

            textData = new Dictionary<Point, Tuple<string, string>>();

            bool multipleSlant = false;
            // reductionFactor is the reduction factor for the second, scaled curve. In schematic form it is
            // 0.8.
            double reductionFactor = GetMultiplicationCoeff(desDataConcrete, fck, eps_c2, schematically, out multipleSlant);
            // With a factor of exactly 1, the reduced peak would be the same Point as the main
            // peak, and the final textData.Add on poly2 would throw on a duplicate key.
            reductionFactor = Math.Min(reductionFactor, 0.99999);

            Polygon2D poly = new Polygon2D();
            StrainConverter strainConverter = new StrainConverter();
            StressConverter stressConverter = new StressConverter();
            CoeffConverter coeffConverter = new CoeffConverter();
            double dblVal1 = 0;

            // Called before the origin is added, so any tension points come first: the polygon
            // runs from the far tension point, through the kink, to the origin and then into
            // compression. In schematic mode it adds nothing and dblVal1 stays 0.
            AddDesignLine(desDataConcrete, poly, textData, fcd, eps_c2, strainLimits.Item1, ConcDiagramType.For_C90_105, schematically, out dblVal1);

            poly.Add(new Point());
            Polygon2D reducedPoly = new Polygon2D();
            reducedPoly.Add(new Point());
            poly2 = reducedPoly;

            // The loop runs six passes of 10 steps each, with steps of eps/20, eps/40, eps/80,
            // eps/160, eps/320 and eps/320 again. That covers 0.5 + 0.25 + 0.125 + 0.0625 +
            // 0.03125 + 0.03125 = 1.0 of eps_c2, so the last point lands on the peak and spacing
            // gets finer near it.
            int steps = 20;
            double strainStep = eps_c2 / steps;
            double reducedStrainStep = reductionFactor * eps_c2 / steps;
            bool repeat = true;
            int refinement = 0;
            int maxRefinement = 4;
            double strain = 0;
            double reducedStrain = 0;
            while (repeat)
            {
                for (int i = 1; i <= steps / 2; i++)
                {
                    strain += strainStep;
                    // Power law σ = fcd·(1 − |1 − ε/εc2|^n), for example n = 2 and ε = εc2/2 give
                    // 0.75·fcd, and ε = εc2 gives fcd. Abs keeps Pow real if rounding pushes the
                    // ratio slightly past 1.
                    double stress = fcd * (1 - Math.Pow(Math.Abs(1 - strain / eps_c2), nSeries));
                    poly.Add(new Point(-strain, -stress));
                    reducedStrain += reducedStrainStep;
                    // The reduced curve has the same shape scaled in both strain and stress, so
                    // its peak lies at (reductionFactor·eps_c2, reductionFactor·fcd).
                    stress = reductionFactor * fcd * (1 - Math.Pow(Math.Abs(1 - reducedStrain / (eps_c2 * reductionFactor)), nSeries));
                    poly2.Add(new Point(-reducedStrain, -stress));
                }

                repeat = false;
                // Passes 1–4 halve the steps; pass 5 repeats once at the finest step without
                // halving; pass 6 ends the loop.
                if (++refinement <= maxRefinement)
                {
                    strainStep /= 2;
                    reducedStrainStep /= 2;
                    repeat = true;
                }
                else if (refinement == maxRefinement + 1)
                {
                    repeat = true;
                }
            }

            if (poly.Count > 1)
            {
                if (schematically)
                {
                    // Schematic form: a horizontal plateau from the peak out to the limit strain.
                    poly.Add(new Point(-strainLimits.Item1, -fcd));
                    poly2.Add(new Point(-strainLimits.Item1, -fcd * reductionFactor));
                    // When the limit strain equals the peak strain, the end point falls on the
                    // peak, so only the peak gets a label. Otherwise the plateau end also gets the
                    // ultimate-strain label.
                    if (Comparisons.AreEqual(strainLimits.Item1, eps_c2, 1e-08))
                    {
                        textData.Add(poly.ElementAt(poly.Count - 2), new Tuple<string, string>(SR.S_FCD, SR.S_FCDY));
                    }
                    else
                    {
                        textData.Add(poly.ElementAt(poly.Count - 2), new Tuple<string, string>(SR.S_FCM, SR.S_FCDY));
                        textData.Add(poly.ElementAt(poly.Count - 1), new Tuple<string, string>(SR.S_EPS_CU2, null));
                    }
                    // Index Count − 2 is the reduced peak, because the end point was just appended
                    // after it.
                    textData.Add(poly2[poly2.Count - 2], new Tuple<string, string>(SR.S_FCK, SR.S_FCKY));
                }
                else
                {
                    // Past the peak, stress continues from fcd with slope dblVal1·YFiber over the
                    // extra strain. With no design line (dblVal1 = 0) this becomes a plateau at
                    // fcd.
                    double dblVal2 = fcd + dblVal1 * desDataConcrete.YFiber * (strainLimits.Item1 - eps_c2);

                    poly.Add(new Point(-strainLimits.Item1, -dblVal2));
                    poly2.Add(new Point(-strainLimits.Item1, -dblVal2 * reductionFactor));
                    string label = string.Format(SR.S_EPS_C2_FORMAT, strainConverter.ConvertTo(eps_c2, typeof(string)));
                    string label2 = string.Format(SR.S_FCD_FORMAT, stressConverter.ConvertTo(fcd, typeof(string)));
                    textData.Add(poly.ElementAt(poly.Count - 2), new Tuple<string, string>(label, label2));
                    label = string.Format(SR.S_EPS_CU2_FORMAT, strainConverter.ConvertTo(strainLimits.Item2, typeof(string)));
                    // The end point can equal the peak (limit strain equal to peak strain with a
                    // zero slope), and that key was already labelled just above.
                    if (!textData.ContainsKey(poly.ElementAt(poly.Count - 1)))
                    {
                        textData.Add(poly.ElementAt(poly.Count - 1), new Tuple<string, string>(label, null));
                    }
                    // multipleSlant is true only when GetMultiplicationCoeff derived the factor
                    // from the material data, so the labels then show that factor.
                    if (multipleSlant)
                    {
                        label = string.Format(SR.S_EPS_C2_REDUCED_FORMAT, coeffConverter.ConvertTo(reductionFactor, typeof(string)), strainConverter.ConvertTo(eps_c2, typeof(string)));
                        label2 = string.Format(SR.S_FCD_REDUCED_FORMAT, coeffConverter.ConvertTo(reductionFactor, typeof(string)), stressConverter.ConvertTo(fcd, typeof(string)));
                    }
                    else
                    {
                        label = string.Format(SR.S_EPS_C2_DESIGN_FORMAT, strainConverter.ConvertTo(eps_c2, typeof(string)));
                        label2 = string.Format(SR.S_FCD_DESIGN_FORMAT, stressConverter.ConvertTo(fcd, typeof(string)));
                    }
                    textData.Add(poly2[poly2.Count - 2], new Tuple<string, string>(label, label2));
                }
            }
            return poly;
        }

        /// <summary>
        /// Create concrete diagram with linear branch
        /// </summary>
        private static IPolygon2D Create_LinearDiagramConcrete(ConcreteMaterialDiagramData desDataConcrete, double eps_c3, Tuple<double, double> strainLimits, double fck, double fcd, bool schematically, out IPolygon2D poly2, out IDictionary<Point, Tuple<string, string>> textData)
        {
            textData = null;
            poly2 = null;

            if (Comparisons.AreEqual(eps_c3, 0, 1e-06) || Comparisons.AreEqual(fcd, 0, 1e-06))
            {
                return null;
            }

            bool multipleSlant = false;
            // No cap below 1 here; a label landing on the same spot is handled by the distance
            // check before the final Add.
            double reductionFactor = GetMultiplicationCoeff(desDataConcrete, fck, eps_c3, schematically, out multipleSlant);

            Polygon2D poly = new Polygon2D();
            textData = new Dictionary<Point, Tuple<string, string>>();
            StrainConverter strainConverter = new StrainConverter();
            StressConverter stressConverter = new StressConverter();
            CoeffConverter coeffConverter = new CoeffConverter();
            double dblVal1 = 0;

            AddDesignLine(desDataConcrete, poly, textData, fcd, eps_c3, strainLimits.Item1, ConcDiagramType.Linear, schematically, out dblVal1);

            poly.Add(new Point());
            Polygon2D reducedPoly = new Polygon2D();
            reducedPoly.Add(new Point());
            poly2 = reducedPoly;
            // A single straight segment reaches the peak, and the reduced line ends at the peak
            // scaled in both axes.
            poly.Add(new Point(-eps_c3, -fcd));
            poly2.Add(new Point(-reductionFactor * eps_c3, -reductionFactor * fcd));

            if (poly.Count > 1)
            {
                if (schematically)
                {
                    poly.Add(new Point(-strainLimits.Item1, -fcd));
                    poly2.Add(new Point(-strainLimits.Item1, -fcd * reductionFactor));
                    textData = new Dictionary<Point, Tuple<string, string>>();
                    if (Comparisons.AreEqual(strainLimits.Item1, eps_c3, 1e-08))
                    {
                        textData.Add(poly.ElementAt(poly.Count - 2), new Tuple<string, string>(SR.S_FCD_LINEAR, SR.S_FCDY));
                    }
                    else
                    {
                        textData.Add(poly.ElementAt(poly.Count - 2), new Tuple<string, string>(SR.S_FCM_LINEAR, SR.S_FCDY));
                        textData.Add(poly.ElementAt(poly.Count - 1), new Tuple<string, string>(SR.S_EPS_CU3, null));
                    }
                    textData.Add(poly2[poly2.Count - 2], new Tuple<string, string>(SR.S_FCK_LINEAR, SR.S_FCKY_LINEAR));
                }
                else
                {
                    // Same end-stress rule as the power-law curve: slope dblVal1·YFiber past
                    // eps_c3, or a plateau when dblVal1 is 0.
                    double dblVal2 = fcd + dblVal1 * desDataConcrete.YFiber * (strainLimits.Item1 - eps_c3);

                    poly.Add(new Point(-strainLimits.Item1, -dblVal2));
                    poly2.Add(new Point(-strainLimits.Item1, -dblVal2 * reductionFactor));
                    string label = string.Format(SR.S_EPS_C3_FORMAT, strainConverter.ConvertTo(eps_c3, typeof(string)));
                    string label2 = string.Format(SR.S_FCD_FORMAT, stressConverter.ConvertTo(fcd, typeof(string)));
                    textData.Add(poly.ElementAt(poly.Count - 2), new Tuple<string, string>(label, label2));
                    label = string.Format(SR.S_EPS_CU3_FORMAT, strainConverter.ConvertTo(strainLimits.Item2, typeof(string)));
                    if (!textData.ContainsKey(poly.ElementAt(poly.Count - 1)))
                    {
                        textData.Add(poly.ElementAt(poly.Count - 1), new Tuple<string, string>(label, null));
                    }
                    if (multipleSlant)
                    {
                        label = string.Format(SR.S_EPS_C3_REDUCED_FORMAT, coeffConverter.ConvertTo(reductionFactor, typeof(string)), strainConverter.ConvertTo(eps_c3, typeof(string)));
                        label2 = string.Format(SR.S_FCD_REDUCED_FORMAT, coeffConverter.ConvertTo(reductionFactor, typeof(string)), stressConverter.ConvertTo(fcd, typeof(string)));
                    }
                    else
                    {
                        label = string.Format(SR.S_EPS_C3_DESIGN_FORMAT, strainConverter.ConvertTo(eps_c3, typeof(string)));
                        label2 = string.Format(SR.S_FCD_DESIGN_FORMAT, stressConverter.ConvertTo(fcd, typeof(string)));
                    }

                    Point targetPoint = poly2[poly2.Count - 2];
                    // The label is skipped if a label already lies within 0.001 of the reduced
                    // peak. This avoids a duplicate key and overlapping text when reductionFactor is 1.
                    if (!textData.Keys.Any(p => Comparisons.AreEqual((p - targetPoint).Length, 0, 0.001)))
                    {
                        textData.Add(targetPoint, new Tuple<string, string>(label, label2));
                    }
                }
            }

            return poly;
        }

        /// <summary>
        /// Calculate multiple coeffs by usaege of Fm -> Fextreme relation
        /// </summary>
        private static double GetMultiplicationCoeff(ConcreteMaterialDiagramData desDataConcrete, double fck, double eps_c, bool schematically, out bool multipleSlant)
        {
            // 0.8 is returned for schematic drawing, for missing data, when tension stiffening is
            // neglected, or when the denominator test fails; multipleSlant then stays false.
            double coeff = 0.8;
            multipleSlant = false;
            if (!schematically)
            {
                if (desDataConcrete != null && !desDataConcrete.TensionStiffeningEffectIsNeglected)
                {
                    double denominator = desDataConcrete.XbONr + desDataConcrete.ConstantKonr * eps_c;
                    if (!Comparisons.AreEqual(denominator, 0, denominator))
                    {
                        // The factor is the smaller of 1/denominator and YbON.
                        coeff = Math.Min(1 / denominator, desDataConcrete.YbON);
                        // fck is taken in Pa and divided by 1E+06 to get MPa. The factor is
                        // min((30/fck_MPa)^(1/3), 1): fck = 50e6 gives 0.6^(1/3) ≈ 0.843, and fck
                        // = 20e6 gives 1.5^(1/3) > 1, so 1. Below 0.001 MPa it uses 1.2, which is
                        // also capped to 1.
                        double strengthFactor = fck / 1E+06 < 0.001 ? 1.2 : 30d / (fck / 1E+06);
                        strengthFactor = Math.Min(Math.Pow(strengthFactor, 0.3333333333333333), 1);
                        coeff *= strengthFactor;
                        multipleSlant = true;
                    }
                }
            }
            return coeff;
        }

        /// <summary>
        /// Add nonlinear branch of concrete material
        /// </summary>
        private static void AddDesignLine(ConcreteMaterialDiagramData desDataConcrete, IPolygon2D poly, IDictionary<Point, Tuple<string, string>> textData, double fcd, double eps_c, double eps_limit, ConcDiagramType diagramType, bool schematically, out double multipleSlant)
        {
            // The out value named multipleSlant here is a slope, not the bool of the same name in
            // GetMultiplicationCoeff; callers pass it in as dblVal1.
            StrainConverter strainConverter = new StrainConverter();
            StressConverter stressConverter = new StressConverter();
            CoeffConverter coeffConverter = new CoeffConverter();
            multipleSlant = 0;
            if (!schematically)
            {
                switch (diagramType)
                {
                    case ConcDiagramType.Linear:
                        // Linear diagram: secant slope fcd/eps_c, or 0 for a zero strain.
                        multipleSlant = (!Comparisons.AreEqual(eps_c, 0, 1e-06)) ? (fcd / eps_c) : 0;
                        break;
                    case ConcDiagramType.For_C90_105:
                        // Power-law diagram: slope 2·fcd/(eps_c·(1 + Kh)). With Kh = 0 this is the
                        // initial tangent of the curve when n = 2.
                        multipleSlant = eps_c * (1 + desDataConcrete.Kh);
                        multipleSlant = (!Comparisons.AreEqual(multipleSlant, 0, 1e-06)) ? (2 * fcd / multipleSlant) : 0;

                        break;
                    default:
                        throw new NotSupportedException("Unknown diagram type.");
                }
                if (!Comparisons.AreEqual(multipleSlant, 0, 1e-06))
                {
                    // The kink sits on the slope line at stress ResidualStressCoeff·fcd. For
                    // example, fcd = 20, eps_c = 0.002 (linear) and a coefficient of 0.1 give
                    // slope 10000, stress 2 and eps_k = 0.0002. The far point is at min(50·eps_k,
                    // eps_limit) = min(0.01, limit), where stress goes on with slope YFiber·slope.
                    double convertedStress = desDataConcrete.ResidualStressCoeff * fcd;
                    double eps_k = convertedStress / multipleSlant;
                    double max = Math.Min(eps_k * 50, eps_limit);
                    double farStress = convertedStress + desDataConcrete.YFiber * multipleSlant * (max - eps_k);
                    // The far point is added before the kink so the polygon heads toward the
                    // origin the caller adds next.
                    poly.Add(new Point(max, farStress));
                    poly.Add(new Point(eps_k, convertedStress));

                    string label = string.Format(SR.S_DESIGN_LINE_FORMAT, coeffConverter.ConvertTo(desDataConcrete.ResidualStressCoeff, typeof(string)), stressConverter.ConvertTo(fcd, typeof(string)));
                    // The design-line label is keyed to the kink point, with only the second text
                    // set.
                    textData.Add(poly[poly.Count - 1], new Tuple<string, string>(null, label));
                }
            }
        }

        #endregion
    }
}
