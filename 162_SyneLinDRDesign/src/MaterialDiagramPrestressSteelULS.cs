/*
 * Models the ultimate-limit-state stress–strain behaviour of prestressing steel around a
 * piecewise-linear diagram, and leaves development length, transmission length and defaults to
 * subclasses. Stress and strain lookups go through the held diagram and give NaN when there is
 * none. Validation walks the diagram's points to report a missing origin, repeated or descending
 * strains and near-vertical segments. Static helpers read the end point and yield point, and
 * interpolate along segments to find the strain at a given stress. Merging takes weighted
 * diagrams, puts them on a common strain grid, and rebuilds one diagram outward from the origin by
 * summing weighted average slopes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using GALVENO.Services.Setup;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;

namespace SyneLin.DRDesign
{
    public abstract class MaterialDiagramPrestressSteelULS : MaterialDiagram, IMaterialDiagramPrestressSteel
    {
        /// <summary>
        /// Set only by the second constructor, so an instance built from the setup alone has no
        /// diagram: lookups then return NaN and validation reports that no diagram exists.
        /// </summary>
        private readonly PrestressingDiagram _diagram;
        /// <summary>
        /// When true, MaxSlipBase takes the diagram's yield-point stress instead of
        /// AnchorageMaxStress.
        /// </summary>
        private bool _userDiagram;
        private double _Fp;
        private double _Fp01;
        private double _G;

        protected abstract double DevelopmentLengthBase(double diameter, double fbd, MaterialDiagram materialConcreteDiagram, double eta1);

        protected abstract double TransmissionLengthBase(double diameter, double fbpt, MaterialDiagram materialConcreteDiagram, double eta1, double sigma0);

        protected abstract void InitDefaults();

        #region CTOR

        /// <summary>
        /// Builds a ULS diagram with no points and marks it as not user-defined.
        /// </summary>
        protected MaterialDiagramPrestressSteelULS(ICalculationSetup concreteSetup) : base(concreteSetup)
        {
            CombinationType = CombinationType.ULS;
            _userDiagram = false;
        }

        protected MaterialDiagramPrestressSteelULS(DRMaterial material, PrestressingDiagram diagram, ICalculationSetup concreteSetup, bool userDiagram) 
            : base(CombinationType.ULS, material, concreteSetup)
        {
            // The diagram is assigned before CalculateMaterialCoeffients runs.
            _userDiagram = userDiagram;
            _diagram = diagram;
            CalculateMaterialCoeffients();
        }

        #endregion

        #region Properties

        public PrestressingDiagram Diagram => _diagram;
        public double Fp { get => _Fp; set => _Fp = value; }
        public double Fp01 { get => _Fp01; set => _Fp01 = value; }
        public double G { get => _G; set => _G = value; }
        public bool UserDiagram { get => _userDiagram; set => _userDiagram = value; }

        public double AnchorageMaxStress => _Commons.AnchorageMaxStress(this);

        #endregion

        /// <summary>
        /// A null diagram gives all zeros. Otherwise the minimums always stay zero and the maximums
        /// come from the last point, so the result reflects the end of the point list rather than a
        /// search for the largest values.
        /// </summary>
        public static void GetStressStrainLimit(PrestressingDiagram diagram, out double maxStress, out double minStress, out double maxStrain, out double minStrain)
        {
            maxStress = 0;
            minStress = 0;
            maxStrain = 0;
            minStrain = 0;
            if (diagram == null)
                return;

            var first = diagram.First();
            minStrain = 0;
            minStress = 0;

            var last = diagram.Last();
            maxStrain = last.X;
            maxStress = last.Y;
        }

        /// <summary>
        /// Copies the diagram's YieldPoint as strain (X) and stress (Y), or leaves both at zero for
        /// a null diagram.
        /// </summary>
        public static void GetYieldStressStrain(PrestressingDiagram diagram, MaterialDiagramPrestressSteelULS material, out double maxYieldStress, out double maxYieldStrain)
        {
            maxYieldStress = 0;
            maxYieldStrain = 0;
            if (diagram == null)
                return;

            var yieldPoint = diagram.YieldPoint;
            maxYieldStrain = yieldPoint.X;
            maxYieldStress = yieldPoint.Y;
        }

        /// <summary>
        /// Fills the end-point limits, then a second set that keeps the zero minimums but takes the
        /// yield point as maximum. When the point list exists, it also fills the strains where
        /// stress first reaches 95% and lowLimit times the minimum and maximum stress. Entries that
        /// are not filled keep their default values.
        /// </summary>
        public static CharacteristicsDiagramPoints GetCharacteristicsDiagramPoint(PrestressingDiagram diagram, MaterialDiagramPrestressSteelULS material, double lowLimit)
        {
            CharacteristicsDiagramPoints pt = new CharacteristicsDiagramPoints();
            if (diagram == null)
                return pt;

            double maxStress;
            double maxStress2;
            double maxStrain;
            double maxStrain2;
            double minStrain;
            double minStress;
            double minStrain95 = double.NaN;
            double minStrainLow = double.NaN;
            double maxStrain95 = double.NaN;
            double maxStrainLow = double.NaN;

            GetStressStrainLimit(diagram, out maxStress, out minStress, out maxStrain, out minStrain);
            pt.minStrain = minStrain;
            pt.maxStrain = maxStrain;
            pt.minStress = minStress;
            pt.maxStress = maxStress;

            GetYieldStressStrain(diagram, material, out maxStress2, out maxStrain2);
            pt.minStrain2 = minStrain;
            pt.maxStrain2 = maxStrain2;
            pt.minStress2 = minStress;
            pt.maxStress2 = maxStress2;

            if (diagram.Diagram != null)
            {
                // Because minStress is zero here, both minimum lookups search for stress 0. For a
                // maximum stress of 1600, the 95% lookup searches for 1520.
                minStrain95 = Main_Minimum_Distance_Between_Points(diagram.Diagram, pt.minStress * 0.95);
                minStrainLow = Main_Minimum_Distance_Between_Points(diagram.Diagram, pt.minStress * lowLimit);
                maxStrain95 = Main_Minimum_Distance_Between_Points(diagram.Diagram, pt.maxStress * 0.95);
                maxStrainLow = Main_Minimum_Distance_Between_Points(diagram.Diagram, pt.maxStress * lowLimit);

                pt.minStrain95 = minStrain95;
                pt.minStrainLow = minStrainLow;
                pt.maxStrain95 = maxStrain95;
                pt.maxStrainLow = maxStrainLow;
            }

            return pt;
        }

        /// <summary>
        /// Public entry points that forward unchanged to the subclass formulas.
        /// </summary>
        public double DevelopmentLength(double diameter, double fbd, MaterialDiagram materialConcreteDiagram, double eta1)
        {
            return DevelopmentLengthBase(diameter, fbd, materialConcreteDiagram, eta1);
        }

        public double TransmissionLength(double diameter, double fbpt, MaterialDiagram materialConcreteDiagram, double eta1, double sigma0)
        {
            return TransmissionLengthBase(diameter, fbpt, materialConcreteDiagram, eta1, sigma0);
        }

        /// <summary>
        /// Both lookups return NaN when no diagram is held and otherwise defer to the diagram's own
        /// interpolation.
        /// </summary>
        public double GetStrainValue(double stress)
        {
            if (_diagram == null)
                return double.NaN;
            else
                return _diagram.GetStrainValue(stress);
        }

        public double GetStressValue(double strain)
        {
            if (_diagram == null)
                return double.NaN;
            else
                return _diagram.GetStressValue(strain);
        }

        /// <summary>
        /// Starts from the base result and returns false as soon as any diagram issue is found. It
        /// adds one nonconformity per issue type, not one per offending point.
        /// </summary>
        protected override bool ValidDataObject(DRModel2DNonConformities nonconformities)
        {
            bool res = base.ValidDataObject(nonconformities);

            if (_diagram != null && _diagram.Diagram.Count > 1)
            {
                // The origin may be any point; the first point is tested here and each later point
                // inside the loop until one matches within 1e-8.
                bool isZeroPoint = Math.Abs(_diagram.Diagram.ElementAt(0).X) < 1e-8 && Math.Abs(_diagram.Diagram.ElementAt(0).Y) < 1e-8;
                bool _isFunction = true;
                bool _arePointsDeclaredInAscendingOrder = true;
                for (var i = 1; i < _diagram.Diagram.Count; i++)
                {
                    double delta_X = _diagram.Diagram.ElementAt(i).X - _diagram.Diagram.ElementAt(i - 1).X;
                    // Rounding to 10 decimals ignores tiny negative noise. A real decrease in
                    // strain marks the diagram as not a function, and strains equal within 1e-8
                    // mark the point order issue.
                    if (Math.Round(delta_X, 10) < 0)
                        res = _isFunction = false;
                    else if (_arePointsDeclaredInAscendingOrder && Math.Abs(delta_X) < 1e-8)
                        res = _arePointsDeclaredInAscendingOrder = false;

                    double delta_Y = _diagram.Diagram.ElementAt(i).Y - _diagram.Diagram.ElementAt(i - 1).Y;
                    // While the diagram still counts as a function, a step narrower than 1e-9 or
                    // steeper than 1e13 counts as vertical. An exactly repeated strain therefore
                    // raises both the order issue and the function issue.
                    if (_isFunction)
                        if (Math.Abs(delta_X) < 1e-09 || Math.Abs(delta_Y / delta_X) > 1e13)
                            res = _isFunction = false;

                    if (!isZeroPoint)
                        isZeroPoint = Math.Abs(_diagram.Diagram.ElementAt(i).X) < 1e-8 && Math.Abs(_diagram.Diagram.ElementAt(i).Y) < 1e-8;
                }
                if (!isZeroPoint)
                    _Commons.AddNonconformityFor(this, nonconformities, typeof(IssueMaterialDiagramZeroPoint));
                if (!_arePointsDeclaredInAscendingOrder)
                    _Commons.AddNonconformityFor(this, nonconformities, typeof(IssueMaterialDiagramPoints));
                if (!_isFunction)
                    _Commons.AddNonconformityFor(this, nonconformities, typeof(IssueMaterialDiagramFunction));
            }
            else
            {
                // A null diagram or one with a single point fails outright with the no-diagram
                // issue.
                res = false;
                _Commons.AddNonconformityFor(this, nonconformities, typeof(IssueMaterialNoDiagram));
            }

            return res;
        }

        /// <summary>
        /// Scans the segments in order and returns the strain of the first one whose stress rises
        /// through keyValue, within 1e-10, by linear interpolation. Example: for the segment (0, 0)
        /// to (0.01, 1000) and key 950, the fraction is 950/1000 = 0.95, so the result is 0.0095.
        /// If no segment crosses the key, the result is NaN.
        /// </summary>
        private static double Main_Minimum_Distance_Between_Points(IPolygon2D _diagram, double keyValue)
        {

            for (int i = 1; i < (_diagram.Count); i++)
            {
                var valueCurr = _diagram[i - 1].Y;

                // Only segments running upward in stress through the key qualify; a segment
                // crossing it from above is passed over.
                if (valueCurr <= keyValue + 1e-10)
                {
                    var _pt_GetCoordinateValuesOfPoint = _diagram[i];

                    if (_pt_GetCoordinateValuesOfPoint.Y >= keyValue - 1e-10)
                    {
                        var a = keyValue;
                        var b = a - _diagram[i - 1].Y;
                        var _pt_GetCoordinateValuesOfPoint2 = _diagram[i];
                        var c = _pt_GetCoordinateValuesOfPoint2.Y;
                        var _pt_GetCoordinateValuesOfPoint3 = _diagram[i - 1];
                        var d = b / (c - _pt_GetCoordinateValuesOfPoint3.Y);
                        var _pt_GetCoordinateValuesOfPoint4 = _diagram[i];
                        var e = d * (_pt_GetCoordinateValuesOfPoint4.X - _diagram[i - 1].X);
                        var _pt_GetCoordinateValuesOfPoint5 = _diagram[i - 1];
                        var f = e + _pt_GetCoordinateValuesOfPoint5.X;

                        return f;
                    }
                }
            }


            return double.NaN;
        }


        /// <summary>
        /// Mirror of the strain search with the axes swapped: it finds the first segment whose
        /// strain spans keyValue and interpolates the stress. Example: on (0, 0) to (0.01, 1000),
        /// strain 0.004 gives 400. A strain outside the diagram's range gives NaN, and
        /// MergeDiagrams depends on that.
        /// </summary>
        private static double Main_Minimum_Stress_Between_Points(IPolygon2D _diagram, double keyValue)
        {
            for (int i = 1; i < (_diagram.Count); i++)
            {
                var valueCurr = _diagram[i - 1].X;

                if (valueCurr <= keyValue + 1e-10)
                {

                    var _pt_GetCoordinateValuesOfPoint = _diagram[i];

                    if (_pt_GetCoordinateValuesOfPoint.X >= keyValue - 1e-10)
                    {
                        var a = keyValue;
                        var b = a - _diagram[i - 1].X;

                        var _pt_GetCoordinateValuesOfPoint2 = _diagram[i];
                        var c = _pt_GetCoordinateValuesOfPoint2.X;

                        var _pt_GetCoordinateValuesOfPoint3 = _diagram[i - 1];
                        var d = b / (c - _pt_GetCoordinateValuesOfPoint3.X);

                        var _pt_GetCoordinateValuesOfPoint4 = _diagram[i];
                        var e = d * (_pt_GetCoordinateValuesOfPoint4.Y - _diagram[i - 1].Y);

                        var _pt_GetCoordinateValuesOfPoint5 = _diagram[i - 1];
                        var f = e + _pt_GetCoordinateValuesOfPoint5.Y;

                        return f;
                    }
                }
            }

            return double.NaN;
        }
        public double MaxSlip(double coeff, double diameter, double fbd, IMaterialDiagramConcrete materialConcreteDiagram)
        {
            return MaxSlipBase(coeff, diameter, fbd, materialConcreteDiagram);
        }

        /// <summary>
        /// Computes coeff·(diameter/(8·fbd))·(ds·s1 + u2·(s1 − fy)), where fy is the chosen yield
        /// stress, ds = fy/E, and s1 and u2 are the last point's stress and strain. Example: fy
        /// 1500, E 195000, s1 1600, u2 0.02, coeff 1, diameter 16, fbd 2 give ds ≈ 0.00769 and
        /// 1·(ds·1600 + 0.02·100) ≈ 14.31.
        /// </summary>
        protected virtual double MaxSlipBase(double coeff, double diameter, double fbd, IMaterialDiagramConcrete materialConcreteDiagram)
        {
            var yieldStress = AnchorageMaxStress;
            if (_userDiagram)
            {
                double tmax, u;
                GetYieldStressStrain(_diagram, this, out tmax, out u);
                yieldStress = tmax;
            }
            var es = Material.E;
            var s1 = Diagram.Last().Y;
            var u2 = Diagram.Last().X;
            var ds = yieldStress / es;
            var sMax = coeff * (diameter / (8 * fbd)) * (ds * s1 + u2 * (s1 - yieldStress));
            return sMax;
        }

        #region Merge diagrams for couple bars

        /// <summary>
        /// True when every diagram has as many points as the first and each point matches its
        /// counterpart within tol. The list must be non-empty, which MergeDiagrams checks first.
        /// </summary>
        private static bool _Validate_Diagrams(IList<Tuple<CI.Geometry2D.IPolygon2D, double>> diagrams, double tol = 1e-8)
        {
            int dCount = diagrams.Count();
            var d0 = diagrams[0].Item1;
            var count = d0.Count();
            for (int i = 1; i < dCount; i++)
            {
                var d = diagrams[i].Item1;
                if (d.Count() != count)
                    return false;
                for (int j = 0; j < count; j++)
                {
                    var el0 = d0[j];
                    var el = d[j];
                    if (!Geometry.IsEqualTo(el0, el, tol))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Null or empty input gives null, and a single diagram or a set of matching diagrams
        /// returns the first one unchanged. Item2 is each diagram's weight.
        /// </summary>
        public static CI.Geometry2D.IPolygon2D MergeDiagrams(IList<Tuple<CI.Geometry2D.IPolygon2D, double>> diagrams, double strainTolerance = 1e-8)
        {
            if (diagrams == null || diagrams.Count() == 0)
                return null;

            int N = diagrams.Count();
            if (N == 1)
                return diagrams[0].Item1;

            if (_Validate_Diagrams(diagrams, strainTolerance))
                return diagrams[0].Item1;

            // Each entry pairs one strain with one stress slot per diagram, indexed like the input
            // list. Slots start as NaN until that diagram supplies a value.
            IList<Tuple<double, IList<double>>> pts = Enumerable.Empty<Tuple<double, IList<double>>>().ToList();
            for (int i = 0; i < N; i++)
            {
                for (int j = 0; j < diagrams[i].Item1.Count(); j++)
                {
                    var pt = diagrams[i].Item1[j];

                    // Strains within strainTolerance are merged into one entry that keeps the
                    // first strain seen.
                    var ptL = pts.FirstOrDefault(p => Geometry.IsEqualTo(p.Item1, pt.X, strainTolerance));

                    if (ptL == null)
                    {
                        ptL = Tuple.Create(pt.X, (IList<double>)new List<double>());
                        pts.Add(ptL);

                        for (int k = 0; k < N; k++)
                            ptL.Item2.Add(double.NaN);

                        ptL.Item2[i] = pt.Y;
                    }
                    else
                        ptL.Item2[i] = pt.Y;
                }
            }

            // After sorting, gaps are filled by interpolating the stress of each diagram at the
            // shared strain. Strains outside a diagram's own range stay NaN, and that diagram is
            // then skipped on the segments that touch them.
            pts = pts.OrderBy(p => p.Item1).ToList();
            foreach (var p in pts)
            {
                for (int i = 0; i < N; i++)
                {
                    if (double.IsNaN(p.Item2[i]))
                    {
                        p.Item2[i] = Main_Minimum_Stress_Between_Points(diagrams[i].Item1, p.Item1);
                    }
                }
            }

            var res = new Polygon2D();
            List<Tuple<double, double>> geom_weights = new List<Tuple<double, double>>();
            // The total counts every diagram, so a segment that some diagrams do not cover gets a
            // proportionally smaller slope. Example: weights 1 and 3 with slopes 1e5 and 2e5 over
            // 0 to 0.01 give (1e5 + 6e5)/4 = 1.75e5, or a stress of 1750 at 0.01.
            var total_weight = diagrams.Sum(d => d.Item2);
            int last = 0;
            for (int i = 1; i < pts.Count(); i++)
            {
                double num = 0;
                double den = Math.Abs(pts[i].Item1 - pts[i - 1].Item1);

                // Records the last grid index whose strain is zero, which splits the grid into the
                // part built leftward and the part built rightward.
                if (Math.Abs(pts[i].Item1) < 1e-9)
                    last = i;

                for (int j = 0; j < N; j++)
                {
                    var v1 = pts[i - 1].Item2[j];
                    var v2 = pts[i].Item2[j];
                    if (!double.IsNaN(v1) && !double.IsNaN(v2))
                    {
                        // For a segment starting at negative stress the slope is negated, so that
                        // summing outward from zero gives negative stresses on the compression
                        // side.
                        var sign = Math.Round(v1, 10) < 0 ? -1 : +1;
                        var grad_str = sign * (v2 - v1) / den;
                        num += grad_str * diagrams[j].Item2;
                    }
                }
                geom_weights.Add(Tuple.Create(num / total_weight, den));
            }

            double sum = 0;
            // Walks from the zero index toward the most negative strain, inserting each point at
            // the front so the polygon stays sorted by strain.
            for (int i = last; i > 0; i--)
            {
                var currSum = sum + geom_weights[i - 1].Item1 * geom_weights[i - 1].Item2;
                res.Insert(0, new System.Windows.Point(pts[i - 1].Item1, currSum));
                sum = currSum;
            }
            // The origin is added explicitly, so the merged diagram always passes through (0, 0)
            // whatever the inputs' stresses at zero strain.
            res.Add(new Point(0, 0));

            sum = 0;
            // Continues from the zero index toward larger strains; each point's stress is the
            // running sum of weighted slope times segment width.
            for (int i = last; i < geom_weights.Count(); i++)
            {
                var currSum = sum + geom_weights[i].Item1 * geom_weights[i].Item2;
                res.Add(new Point(pts[i + 1].Item1, currSum));
                sum = currSum;
            }

            return res;
        }

        #endregion

    }

    
}
