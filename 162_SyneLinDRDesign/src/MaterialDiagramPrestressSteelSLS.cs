using CI.Geometry2D;
using GALVENO.Services.Setup;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using IMaterialDiagram = AnalysisModel.IMaterialDiagram;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Obliczeniowy diagram prętów sprężających w SGU
    /// </summary>
    public abstract class MaterialDiagramPrestressSteelSLS : MaterialDiagram, IMaterialDiagramPrestressSteel, IMaterialDiagram
    {
        /// <summary>
        /// Wykres
        /// </summary>
        private readonly PrestressingDiagram diagram;
        /// <summary>
        /// Czy zdefiniowany przez użytkownika
        /// </summary>
        private bool userDiagram;
        private double fp;
        private double fp01;
        private double g;

        protected abstract double DevelopmentLengthBase(double diameter, double fbd, MaterialDiagram materialConcreteDiagram, double eta1);

        protected abstract void InitDefaults();

        protected MaterialDiagramPrestressSteelSLS(ICalculationSetup concreteSetup)
            : base(concreteSetup)
        {
            // Both constructors set CombinationType to SLS. This one leaves the diagram null, so
            // validation reports IssueMaterialNoDiagram, and the stress and strain lookups return
            // NaN.
            CombinationType = CombinationType.SLS;
            userDiagram = false;
        }

        protected MaterialDiagramPrestressSteelSLS(DRMaterial material, PrestressingDiagram diagram, ICalculationSetup concreteSetup, bool userDiagram)
            : base(CombinationType.SLS, material, concreteSetup)
        {
            this.userDiagram = userDiagram;
            this.diagram = diagram;
            // This runs after the diagram and userDiagram fields are set, so overrides can read
            // them. Fields declared in derived classes are not yet initialised at this point.
            InitDefaults();
        }

        /// <summary>
        /// Wykres
        /// </summary>
        public PrestressingDiagram Diagram => diagram;

        public double PrestressStress
        {
            get { return fp; }
            set { fp = value; }
        }

        public double PrestressStress01
        {
            get { return fp01; }
            set { fp01 = value; }
        }

        public double SteelGradient
        {
            get { return g; }
            set { g = value; }
        }

        /// <summary>
        /// Czy zdefiniowany przez użytkownika
        /// </summary>
        public bool UserDiagram
        {
            get { return userDiagram; }
            set { userDiagram = value; }
        }

        /// <summary>
        /// Wyznaczenie maksymalnych i minimalnych wartości naprężeń i odkształceń na podstawie wykresu
        /// </summary>
        /// <param name="diagram"> Wykres</param>
        /// <param name="maxStress"> [MPa]</param>
        /// <param name="minStress"> [MPa]</param>
        /// <param name="maxStrain"></param>
        /// <param name="minStrain"></param>
        public static void GetStressStrainLimit(PrestressingDiagram diagram, out double maxStress, out double minStress, out double maxStrain, out double minStrain)
        {
            // A null diagram leaves all four outputs at zero. Otherwise the first contour point is
            // the minimum and the last is the maximum, which relies on the ascending strain order
            // checked in ValidDataObject.
            minStrain = 0;
            minStress = 0;
            maxStrain = 0;
            maxStress = 0;
            if (diagram == null)
                return;
            

            Point nodePoint0 = diagram.Contour.GetPoint(0);
            minStrain = nodePoint0.X;
            minStress = nodePoint0.Y;

            Point nodePointN = diagram.Contour.GetPoint(diagram.Contour.Count-1);
            maxStrain = nodePointN.X;
            maxStress = nodePointN.Y;

        }
        /// <summary>
        /// Wyznaczenie naprężenia i odkształcenia plastycznego na podstawie wykresu
        /// </summary>
        /// <param name="diagram"> Wykres</param>
        /// <param name="material"> Materiał</param>
        /// <param name="maxYieldStress"> [MPa]</param>
        /// <param name="maxYieldStrain"></param>
        public static void GetYieldStressStrain(PrestressingDiagram diagram, MaterialDiagramPrestressSteelSLS material, out double maxYieldStress, out double maxYieldStrain)
        {
            maxYieldStress = 0;
            maxYieldStrain = 0;
            if (diagram == null)
                return;

            // The third contour point (index 2) is taken as the yield point, so the contour needs
            // at least three points.
            Point nodePoint2 = diagram.Contour.GetPoint(2);
            maxYieldStrain = nodePoint2.X;
            maxYieldStress = nodePoint2.Y;
        }
        
        /// <summary>
        /// Punkty charakterystyczne wykresu
        /// </summary>
        public static CharacteristicsDiagramPoints GetCharacteristicsDiagramPoint(PrestressingDiagram diagram, MaterialDiagramPrestressSteelSLS material, double lowLimit)
        {
            CharacteristicsDiagramPoints result = new CharacteristicsDiagramPoints();
            if (diagram == null)
                return result;

            double maxStress, minStress, maxStrain, minStrain;

            // punkty charakterystyczne: min, max (sigma = 0)
            GetStressStrainLimit(diagram, out maxStress, out minStress, out maxStrain, out minStrain);
            result.minStrain = minStrain;
            result.maxStrain = maxStrain;
            result.minStress = minStress;
            result.maxStress = maxStress;

            // punkty charakterystyczne: min2, max2 (fyk)
            GetYieldStressStrain(diagram, material, out maxStress, out maxStrain);
            // The yield lookup gives only a maximum, so min2 reuses the minimum from the limit
            // points.
            result.minStrain2 = minStrain;
            result.maxStrain2 = maxStrain;
            result.minStress2 = minStress;
            result.maxStress2 = maxStress;

            if (diagram.Contour != null)
            {
                // punkty charakterystyczne: min95, min5, max95, max5
                result.minStrain95 = NodeStrainCalcFromStress(diagram.Contour, result.minStress * 0.95);
                result.minStrainLow = NodeStrainCalcFromStress(diagram.Contour, result.minStress * lowLimit);

                result.maxStrain95 = NodeStrainCalcFromStress(diagram.Contour, result.maxStress * 0.95);
                result.maxStrainLow = NodeStrainCalcFromStress(diagram.Contour, result.maxStress * lowLimit);
            }

            return result;
        }

        /// <summary>
        /// Wyznacza naprężenie dla wyszukanego odkształcenia
        /// </summary>
        /// <param name="diagram"> Wykres</param>
        /// <param name="strain"> Odkształcenie [((o]/00)</param>
        /// <returns> Naprężenie [MPa]</returns>
        private static double NodeStressCalcFromStrain(IPolygon2D diagram, double strain)
        {
            // Takes the first segment whose strains bracket the value (both ends inclusive,
            // tolerance 1e-10) and interpolates linearly. For example, between (0, 0) and (2,
            // 400), a strain of 0.5 gives 100. NaN is returned when no segment brackets the value.
            for (int iContour = 1; iContour < diagram.Count; iContour++)
            {
                Point p = diagram[iContour-1];
                if (GeometryTools.ALsEqu(p.X, strain, 1e-10))
                {
                    p = diagram[iContour];
                    if (GeometryTools.AGrEqu(p.X, strain, 1e-10))
                    {
                        Point p0 = diagram[iContour - 1];
                        Point p1 = diagram[iContour];
                        double k = (strain - p0.X) / (p1.X - p0.X);
                        double r = k * (p1.Y - p0.Y);
                        return r + p0.Y;
                    }
                }
            }
            return double.NaN;
        }

        public new double AnchorageMaxStress => base.AnchorageMaxStress;

        /// <summary>
        /// Długość zakotwienia
        /// [mm]
        /// </summary>
        /// <param name="diameter"> Średnica [mm]</param>
        /// <param name="fbd"> Wytrzymałość obliczeniowe betonu na przyczepność [MPa]</param>
        /// <param name="materialConcreteDiagram"> Materiałowy wykres betonu</param>
        /// <param name="eta1"> Współczynnik eta1</param>
        /// <returns></returns>
        public double DevelopmentLength(double diameter, double fbd, MaterialDiagram materialConcreteDiagram, double eta1)
        {
            return DevelopmentLengthBase(diameter, fbd, materialConcreteDiagram, eta1);
        }

        /// <summary>
        /// Długość klinowania
        /// [mm]
        /// </summary>
        /// <param name="diameter"> Średnica [mm]</param>
        /// <param name="fbpt"> fbpt</param>
        /// <param name="materialConcreteDiagram"> Materiałowy wykres betonu</param>
        /// <param name="eta1"> Współczynnik eta1</param>
        /// <param name="sigma0"> sigma0</param>
        /// <returns></returns>
        public double TransmissionLength(double diameter, double fbpt, MaterialDiagram materialConcreteDiagram, double eta1, double sigma0)
        {
            // Transmission length is not available for this diagram, and every call throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Okrśla odkształcenie jakie występuje dla zadanego naprężenia
        /// </summary>
        /// <param name="stress"> Naprężenie [MPa]</param>
        /// <returns> Odkształcenie [((o]/00)</returns>
        public double GetStrainValue(double stress)
        {
            if (diagram == null) return double.NaN;
            return diagram.GetStrain(stress);
        }

        /// <summary>
        /// Określa naprężenie jakie występuje dla zadanego odkształcenia
        /// </summary>
        /// <param name="strain"> Odkształcenie [((o]/00)</param>
        /// <returns> Naprężenie [MPa]</returns>
        public double GetStressValue(double strain)
        {
            if (diagram == null) return double.NaN;
            return diagram.GetStress(strain);
        }

        protected override bool ValidDataObject(DRModel2DNonConformities nonconformities)
        {
            bool valid = base.ValidDataObject(nonconformities);

            // real material must have initialized diagram
            if (diagram?.Contour.Count > 1)
            {
                // some point must have zero strain and zero stress
                Point p0 = diagram.Contour.GetPoint(0);
                // The zero point may be any contour point. The first point is checked here and the
                // rest inside the loop.
                bool rp2 = GeometryTools.AEquZero(p0.X, 1e-8) && GeometryTools.AEquZero(p0.Y, 1e-8);

                // strain ascending order
                double diff;
                bool rp1 = true, rp3 = true;
                for (int iPnt = 1; iPnt < diagram.Contour.Count; iPnt++)
                {
                    p0 = diagram.Contour.GetPoint(iPnt);
                    Point p1 = diagram.Contour.GetPoint(iPnt - 1);

                    diff = p0.X - p1.X;

                    // A strain drop beyond tolerance marks the diagram as not a function. It also
                    // stops the slope check for the remaining points, so each issue is reported
                    // only once.
                    if (GeometryTools.ALess(diff, 0, 1e-10))
                    {
                        // strains must rise
                        valid = false;
                        rp3 = false;
                    }
                    else if (rp1 && GeometryTools.ALess(diff, 1e-8, 1e-10))
                    {
                        // every point must have a different strain
                        valid = false;
                        rp1 = false;
                    }

                    double diffStress = p0.Y - p1.Y;
                    // A zero strain step, or a slope steeper than 1e13, is treated as a vertical
                    // segment, so the stress would not be a function of strain.
                    if (rp3 && (GeometryTools.AEquZero(diff, 1e-9) || GeometryTools.AGreater(Math.Abs(diffStress / diff), 1e+13, 1e-10)))
                    {
                        // the diagram must be a function of strain
                        valid = false;
                        rp3 = false;
                    }

                    if (!rp2)
                    {
                        rp2 = GeometryTools.AEquZero(p0.X, 1e-8) && GeometryTools.AEquZero(p0.Y, 1e-8);
                    }
                }

                if (!rp2)
                {
                    AddNonconformity(nonconformities, typeof(IssueMaterialDiagramZeroPoint));
                }

                if (!rp1)
                {
                    AddNonconformity(nonconformities, typeof(IssueMaterialDiagramPoints));
                }

                if (!rp3)
                {
                    AddNonconformity(nonconformities, typeof(IssueMaterialDiagramFunction));
                }
            }
            else
            {
                valid = false;
                AddNonconformity(nonconformities, typeof(IssueMaterialNoDiagram));
            }

            return valid;
        }

        /// <summary>
        /// Wyznacza odkształcenie dla wyszukanego naprężenia
        /// </summary>
        /// <param name="diagram"> Wykres</param>
        /// <param name="stress"> Naprężenie [MPa]</param>
        /// <returns> Odksztalcenie [((o]/00)</returns>
        private static double NodeStrainCalcFromStress(IPolygon2D diagram, double stress)
        {
            // Works like NodeStressCalcFromStrain with the axes swapped. The first segment whose
            // stresses bracket the value wins, so this assumes stress rises along the contour. NaN
            // is returned when no segment brackets the value.
            for (int iContour = 1; iContour < diagram.Count; iContour++)
            {
                Point p = diagram[iContour - 1];
                if (GeometryTools.ALsEqu(p.Y, stress, 1e-10))
                {
                    p = diagram[iContour];
                    if (GeometryTools.AGrEqu(p.Y, stress, 1e-10))
                    {
                        Point p0 = diagram[iContour - 1];
                        Point p1 = diagram[iContour];
                        double k = (stress - p0.Y) / (p1.Y - p0.Y);
                        double r = k * (p1.X - p0.X);
                        return r + p0.X;
                    }
                }
            }
            return double.NaN;
        }

        /// <summary>
        /// Wyznaczenie maksymalnego poślizgu dla wyboru zakotwienia
        /// </summary>
        /// <param name="coeff"> Współczynnik uwzględniający liczbę sprężonych prętów przypadających na 1 żebro lub na 1 odcinek o długości 1mm – obliczony jako iloraz
        /// (lub pola przekroju ) prętów znajdujących się w odległości do +20φ</param>
        /// <param name="diameter"> Średnica [mm]</param>
        /// <param name="fbd"> Wytrzymałość obliczeniowa betonu na przyczepność [MPa]</param>
        /// <param name="materialConcreteDiagram"> Materiałowy wykres betonu</param>
        public double MaxSlip(double coeff, double diameter, double fbd, IMaterialDiagramConcrete materialConcreteDiagram)
        {
            return MaxSlipBase(coeff, diameter, fbd, materialConcreteDiagram);
        }

        /// <summary>
        /// Wyznaczenie maksymalnego poślizgu dla wyboru zakotwienia
        /// </summary>
        /// <param name="coeff"> Współczynnik uwzględniający liczbę sprężonych prętów przypadających na 1 żebro lub na 1 odcinek o długości 1mm – obliczony jako iloraz
        /// (lub pola przekroju ) prętów znajdujących się w odległości do +20φ</param>
        /// <param name="diameter"> Średnica [mm]</param>
        /// <param name="fbd"> Wytrzymałość obliczeniowa betonu na przyczepność [MPa]</param>
        /// <param name="materialConcreteDiagram"> Materiałowy wykres betonu</param>
        protected virtual double MaxSlipBase(double coeff, double diameter, double fbd, IMaterialDiagramConcrete materialConcreteDiagram)
        {
            double gz = AnchorageMaxStress;

            double defval;
            double near;
            // A user-defined diagram takes its yield stress from contour point index 2 instead of
            // AnchorageMaxStress.
            if (userDiagram)
            {
                GetYieldStressStrain(diagram, this, out defval, out near);
                gz = defval;
            }

            double m = Material.E;

            double gf0, fniz, frow;

            // Both gf0 and fniz come from the last contour point, its stress and its strain
            // respectively.
            Point pnt = Diagram.Contour.GetPoint(Diagram.Contour.Count - 1);
            gf0 = pnt.Y;
            pnt = Diagram.Contour.GetPoint(Diagram.Contour.Count - 1);
            fniz = pnt.X;
            // The elastic strain at stress gz, found from the material's E.
            frow = gz / m;

            // For example, with coeff 1, diameter 16, fbd 2, frow 0.005, gf0 1500, fniz 0.035 and
            // gz 1000: 1 · (16/16) · (7.5 + 17.5) = 25.
            return coeff * ((diameter) / (8.0d * fbd)) * (frow * gf0 + fniz * (gf0 - gz));
        }

        /// <summary>
        /// Sprawdzenie, czy punkty do scalana mają te same wartości odkształceń
        /// </summary>
        /// <param name="diagrams"> Wykresy</param>
        /// <param name="maximumDeviation"></param>
        private static bool WryteSameStrains(IList<Tuple<IPolygon2D, double>> diagrams, double maximumDeviation = 1e-8)
        {
            // diagrams[0] is read without a check, so callers must pass at least one diagram.
            // MergeDiagrams returns earlier for null and empty lists. Whole points are compared,
            // stresses included, not strains alone. A different point count means the points are
            // not the same.
            int size = diagrams.Count;
            IPolygon2D diagram1 = diagrams[0].Item1;
            int nrPoints = diagram1.Count;

            for (int i = 1; i < size; i++)
            {
                IPolygon2D diagram = diagrams[i].Item1;

                if (diagram.Count != nrPoints)
                    return false;
                
                for (int j = 0; j < nrPoints; j++)
                {
                    Point p1 = diagram1[j];
                    Point p2 = diagram[j];

                    if (!GeometryTools.AEqu(p1, p2, maximumDeviation))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Scalenie diagramów
        /// </summary>
        /// <param name="diagrams"> Wykresy</param>
        /// <param name="strainTolerance"></param>
        public static IPolygon2D MergeDiagrams(IList<Tuple<IPolygon2D, double>> diagrams, double strainTolerance = 1e-8)
        {
            if (diagrams == null || diagrams.Count == 0)
                return null;

            int diagramSize = diagrams.Count;
            // With a single diagram its own instance is returned unchanged and its weight is not
            // applied.
            if (diagramSize == 1)
                return diagrams[0].Item1;

            // When all inputs have matching points, the first input instance is returned and the
            // weights are ignored.
            if (WryteSameStrains(diagrams, strainTolerance))
                return diagrams[0].Item1;

            // Each entry pairs one strain (merged within strainTolerance) with one stress slot per
            // input diagram, in input order. The strain kept is the first one seen.
            IList<Tuple<double, IList<double>>> factorsForStrains = new List<Tuple<double, IList<double>>>();

            Point p;
            for (int i = 0; i < diagramSize; i++)
            {
                for (int j = 0; j < diagrams[i].Item1.Count; j++)
                {
                    p = diagrams[i].Item1[j];

                    Tuple<double, IList<double>> factorForStrain = factorsForStrains.FirstOrDefault(
                        f => GeometryTools.AEqu(f.Item1, p.X, strainTolerance));

                    if (factorForStrain == null)
                    {     
                        // A new strain gets NaN for every other diagram. Those slots are filled
                        // either by a later matching point or by interpolation after sorting.
                        factorForStrain = new Tuple<double, IList<double>>(p.X, new List<double>());
                        factorsForStrains.Add(factorForStrain);

                        // 2021-04-08; default value for all itemns
                        for (int ff = 0; ff < diagramSize; ff++)
                            factorForStrain.Item2.Add(i == ff ? p.Y : double.NaN);
                    }
                    else
                    {
                        // fill double.Nan
                        factorForStrain.Item2[i] = p.Y; // first value, not NaN
                    }
                }
            }

            // skalowanie
            factorsForStrains = factorsForStrains.OrderBy(i => i.Item1).ToList();
            // Missing stresses are interpolated on each diagram's own segments. A strain outside a
            // diagram's range stays NaN.
            foreach (Tuple<double, IList<double>> value in factorsForStrains)
            {
                for (int i = 0; i < diagramSize; i++)
                {
                    if (double.IsNaN(value.Item2[i]))
                    {
                        value.Item2[i] = NodeStressCalcFromStrain(diagrams[i].Item1, value.Item1);
                    }
                }       
            }

            Polygon2D result = new Polygon2D();
            List<Tuple<double, double>> delta = new List<Tuple<double, double>>(); // left and right
                        
            // suma współczynników diagramów
            double sumCoeff = diagrams.Sum(i => i.Item2);

            // znajdź zerowy punkt charakterystyczny
            int zeroIndex = 0; // w przypadku, kiedy nie ma punktu zerwoego
            // For each pair of neighbouring merged strains, computes the weighted mean slope. An
            // input is skipped when either end is NaN, which happens when that strain lies outside
            // the input's range. Its weight still counts in sumCoeff. For example, with weights 1
            // and 3 and slopes 100 and 200, the result is (100 + 3·200) / 4 = 175.
            for (int i = 1; i < factorsForStrains.Count; i++)
            {
                double diff = Math.Abs(factorsForStrains[i].Item1 - factorsForStrains[i - 1].Item1);
                // zeroIndex stays 0 when no merged strain is within 1e-9 of zero. In that case the
                // left-branch loop adds nothing.
                if (GeometryTools.AEquZero(factorsForStrains[i].Item1, 1e-9))
                    zeroIndex = i;

                double removeFactor = 0d;
                for (int j = 0; j < diagramSize; j++)
                {
                    double leftVal = factorsForStrains[i - 1].Item2[j];
                    double rightVal = factorsForStrains[i].Item2[j];

                    if (double.IsNaN(leftVal) || double.IsNaN(rightVal))
                        continue;

                    // The slope sign is inverted when the left stress is below zero.
                    double deltaSigma = (GeometryTools.ALess(leftVal, 0, 1e-10) ? -1 : 1) * (rightVal - leftVal) / diff;
                    removeFactor += deltaSigma * diagrams[j].Item2;
                }

                delta.Add(new Tuple<double, double>(removeFactor / sumCoeff, diff));
            }

            // poszukiwanie punktów
            double pY = 0;

            // Rebuilds the left branch by walking from the zero-strain index down to the first
            // strain. Each point is inserted at index 0, so the result stays in ascending strain
            // order. Stress accumulates from zero as slope times interval width. For example, a
            // slope of 175 over a width of 0.002 adds 0.35 to the previous stress.
            for (int i = zeroIndex; i > 0; i--)
            {
                double pX = pY + delta[i - 1].Item1 * delta[i - 1].Item2;
                result.AddPoint(0, new Point(factorsForStrains[i - 1].Item1, pX));
                pY = pX;
            }

            // The origin is always added whether or not any input has a zero-strain point, so the
            // merged diagram always passes through (0, 0).
            result.AddPoint(new Point(0, 0));

            pY = 0;

            // Rebuilds the right branch after the origin. delta[i] spans factorsForStrains[i] to
            // factorsForStrains[i + 1], so its end point uses index i + 1. Stress again
            // accumulates from zero.
            for (int i = zeroIndex; i < delta.Count; i++)
            {
                double pX = pY + delta[i].Item1 * delta[i].Item2;
                result.AddPoint(new Point(factorsForStrains[i + 1].Item1, pX));
                pY = pX;
            }

            return result;
        }
    }
}
