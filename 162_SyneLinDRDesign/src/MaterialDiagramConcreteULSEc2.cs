/*
 * Builds the ultimate-limit-state concrete stress–strain law from design strengths and strains.
 * The compressive peak is optionally reduced by Eta_fc, then moved to where the initial secant
 * line meets a creep-sloped line through the end strain (FcdUpd/Eps2Upd). The corrected values
 * feed both the drawn polygon (BasicDiagram) and the characteristic points, while GetSigma
 * evaluates stress from the Diagram* properties. Bond and transmission strengths take a
 * coefficient from the bar surface or tendon type and scale the stored tensile or compressive
 * strength. ValidDataObject checks the strain order and strength ranges and records issues for the
 * model.
 */
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using System;
using System.Windows;
using GALVENO.Services.Setup;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;

namespace SyneLin.DRDesign
{
    public class MaterialDiagramConcreteULSEc2 : MaterialDiagramConcreteULS
    {
        private double fcd;
        private double fct;
        private double eps2;
        private double epsMin;
        private double fck;
        /// <summary>
        /// Starts bilinear and only SetDiagramType changes it; the code below treats Parabolic and
        /// Bilinear apart, and EDiag yields NaN for any other type.
        /// </summary>
        private ConcrDiagramType diagramType = ConcrDiagramType.Bilinear;
        /// <summary>
        /// Default end strain, used on the tension side of the polygon and for the characteristic
        /// points.
        /// </summary>
        private double epsMax = 0.07;
        private bool useEtaFc = true;

        public MaterialDiagramConcreteULSEc2(ICalculationSetup concreteSetup)
            : base(concreteSetup)
        {
        }

        public MaterialDiagramConcreteULSEc2(DRMaterial material, ICalculationSetup concreteSetup)
            : base(material, concreteSetup)
        {
        }

        #region Properties
        public override ConcrDiagramType DiagramType => diagramType;
        #endregion

        public void SetDiagramType(ConcrDiagramType diagramType)
        {
            this.diagramType = diagramType;
        }

        #region Properties from IMaterialDiagramConcreteULS
        public double Fck
        {
            get => fck;
            set => fck = value;
        }

        public double Fcd
        {
            get => fcd;
            set => fcd = value;
        }

        public double Fctd
        {
            get => fct;
            set => fct = value;
        }

        public double Eps2
        {
            get => eps2;
            set => eps2 = value;
        }

        public double EpsMin
        {
            get => epsMin;
            set => epsMin = value;
        }

        public double EpsMax
        {
            get => epsMax;
            set => epsMax = value;
        }
        #endregion

        #region Properties from MaterialDiagramConcreteULS
        public override bool UseEta_fc
        {
            get => useEtaFc;
            set => useEtaFc = value;
        }

        public override IPolygon2D Diagram => BasicDiagram();
        #endregion

        #region Propertie spomocné
        /// <summary>
        /// For a parabolic diagram this is twice the secant divided by (1 + creep), so FcdDiag 2e7,
        /// Eps2Diag 0.002 and creep 2.5 give 4e7/0.007 ≈ 5.71e9; for a bilinear one it is the plain
        /// secant, 1e10 for the same input.
        /// </summary>
        public double EDiag
        {
            get
            {
                if (DiagramType == ConcrDiagramType.Parabolic)
                {
                    return 2 * FcdDiag / (Eps2Diag * (1 + CreepCoefficient));
                }

                if (DiagramType == ConcrDiagramType.Bilinear)
                {
                    return FcdDiag / Eps2Diag;
                }

                return double.NaN;
            }
        }

        /// <summary>
        /// Shear modulus G = E / (2(1 + ν)), so a Poisson ratio of 0.2 gives E/2.4.
        /// </summary>
        public double GDiag => E / (2 * (1 + Material.Poisson));

        /// <summary>
        /// Hodnota součinitele etafc - zmenšení pevnosti v tlaku
        /// </summary>
        public override double Eta_fc => Math.Min(Math.Pow(3e+7 / fck, 1.0 / 3.0), 1.0);

        /// <summary>
        /// Dimenzační hodnota pevnosti betonu v tlaku
        /// </summary>
        public double FcdDiag => useEtaFc ? Fcd * Eta_fc : Fcd;

        /// <summary>
        /// Hodnota korigované deformace v tlaku [-]
        /// </summary>
        public double Eps2Diag => useEtaFc ? Eps2 * Eta_fc : Eps2;

        /// <summary>
        /// Peak stress after the creep correction is Eps2Upd times the secant FcdDiag/Eps2Diag, the
        /// stress where the origin secant meets a line of slope E·creep through (|EpsMin|,
        /// FcdDiag). With creep 0 that slope vanishes and the result is FcdDiag itself.
        /// </summary>
        public double FcdUpd
        {
            get
            {
                double secantModulus = FcdDiag / Eps2Diag;
                double slope = E * CreepCoefficient;
                return (FcdDiag - slope * Math.Abs(EpsMin)) / (secantModulus - slope) * secantModulus;
            }
        }

        /// <summary>
        /// This is the strain at that intersection, from solving secant·ε = FcdDiag + E·creep·(ε −
        /// |EpsMin|). For example, FcdDiag 2e7, Eps2Diag 0.002 and creep 0 return 0.002 unchanged.
        /// </summary>
        public double Eps2Upd
        {
            get
            {
                double secantModulus = FcdDiag / Eps2Diag;
                double slope = E * CreepCoefficient;
                return (FcdDiag - slope * Math.Abs(EpsMin)) / (secantModulus - slope);
            }
        }
        #endregion

        /// <summary>
        /// Uses the raw Fcd and Eps2, so unlike DiagramFcd and DiagramEps2 it ignores both Eta_fc
        /// and creep.
        /// </summary>
        public override double DiagramE => Fcd / Eps2;

        public override double DiagramFcd => FcdUpd;

        /// <summary>
        /// Hodnota korigované deformace v tlaku [-] použita v diagramu
        /// </summary>
        public override double DiagramEps2 => Eps2Upd;

        public override double DiagramEpsMin => EpsMin;

        public override double DiagramEpsMax => EpsMax;

        #region MaterialDiagramConcreteULS abstract members
        /// <summary>
        /// Only the bar surface (smooth or not) is used, and the diagram argument is ignored. The
        /// reinforcement must implement IMatReinforcementECEN, since the cast result is
        /// dereferenced directly.
        /// </summary>
        public override double BondStrength(DRMaterialReinforcement reinforcement, double diameter, double eta1, IMaterialDiagramReinfSteel materialReinforcementDiagram)
        {
            return BondStrength((reinforcement as IMatReinforcementECEN).SurfaceType == ReinfBarSurface.Smooth, diameter, eta1);
        }

        public override double BondStrength(DRMaterialPrestressSteel tendon, double diameter, double eta1, IMaterialDiagramPrestressSteel materialPrestressDiagram)
        {
            return BondStrength(tendon, diameter, eta1);
        }

        public override double TransmissionStrength(DRMaterialPrestressSteel tendon, double eta1, IMaterialDiagramPrestressSteel materialPrestressDiagram)
        {
            return TransmissionStrength(tendon, eta1);
        }

        private double BondStrength(bool isSmooth, double diameter, double eta1)
        {
            // 0.36 sqrt(fcd) of MPa; fcd is in Pa, so its root is taken of MPa and given in Pa
            if (isSmooth)
                return 0.36 * Math.Sqrt(fcd * 1e6);
            else
            {
                // Ribbed bars above 0.032 m (beyond the 1e-5 tolerance) get eta12 = (0.132 −
                // d)·10. Thus d = 0.04 gives 0.92, and d = 0.032 would give 1.0, so the factor is
                // continuous at the limit.
                double eta12 = 1.0;
                if (IsGreater(diameter, 0.032, 1e-5))
                {
                    eta12 = (0.132 - diameter) * 10;
                }
                // For example, fct 1.2e6, eta1 0.7 and eta12 1 give 2.25·0.7·1.2e6 = 1.89e6.
                return 2.25 * eta1 * eta12 * fct;
            }
        }

        private double BondStrength(DRMaterialPrestressSteel tendon, double diameter, double eta1)
        {
            // The value 1.2 stays for tendons that are not IMatPrestressSteelECEN and for types
            // the switch does not list.
            double eta13 = 1.2;
            if (tendon is IMatPrestressSteelECEN type)
            {
                switch (type.TypePrestressSteel)
                {
                    case PrestressSteelType.Indented:
                        eta13 = 1.4;
                        break;
                    case PrestressSteelType.Ribbed:
                        eta13 = 2.25;
                        break;
                    case PrestressSteelType.MultiWire:
                    case PrestressSteelType.Wire:
                        eta13 = 1.2;
                        break;
                    case PrestressSteelType.MuWiPassive:
                    case PrestressSteelType.SeWiPassive:
                        // Passive strand types skip eta1 and fct and use the same
                        // compressive-strength formula as smooth bars.
                        return 0.36 * Math.Sqrt(fcd * 1e6);
                }
            }
            return eta1 * eta13 * fct;
        }

        private double TransmissionStrength(DRMaterialPrestressSteel tendon, double eta1)
        {
            // The default 2.7 also covers MuWiPassive and unlisted types, and only wire and
            // multi-wire raise it to 3.2. For example, eta1 1 with fct 1.2e6 gives 3.84e6.
            double k = 2.7;
            if (tendon is IMatPrestressSteelECEN type)
            {
                switch (type.TypePrestressSteel)
                {
                    case PrestressSteelType.MuWiPassive:
                        break;
                    case PrestressSteelType.Indented:
                        k = 2.7;
                        break;
                    case PrestressSteelType.Ribbed:
                        k = 2.7;
                        break;
                    case PrestressSteelType.MultiWire:
                    case PrestressSteelType.Wire:
                        k = 3.2;
                        break;
                }
            }
            return k * eta1 * fct;
        }

        /// <summary>
        /// The angle is in radians, and a direction with |sin| at or above sin 45° returns 1.0 at
        /// once. Otherwise a thickness in (0.25, 0.6] gives 0.7 when position exceeds 0.25, and a
        /// thickness above 0.6 gives 0.7 when thickness − position is under 0.3. For example,
        /// thickness 0.8 with position 0.6 leaves 0.2 and yields 0.7, while thickness 0.2 yields
        /// 1.0.
        /// </summary>
        internal static double ComputeEta1(double thickness, double position, double angle)
        {
            double eta1_ = 1.0;
            if (IsGreaterOrEqual(Math.Abs(Math.Sin(angle)), Math.Sin(Math.PI / 4), 1e-10))
                return 1.0;

            if (IsGreater(thickness, 0.25, 1e-5) && IsLessOrEqual(thickness, 0.6, 1e-5))
            {
                if (IsGreater(position, 0.25, 1e-5))
                {
                    eta1_ = 0.7;
                }
            }
            else if (IsGreater(thickness, 0.6, 1e-5))
            {
                if (IsLess(thickness - position, 0.3, 1e-5))
                {
                    eta1_ = 0.7;
                }
            }

            return eta1_;
        }

        /// <summary>
        /// Instance wrapper that makes the static rule reachable through the abstract GetEta1.
        /// </summary>
        public override double GetEta1(double thickness, double position, double angle)
        {
            return ComputeEta1(thickness, position, angle);
        }

        /// <summary>
        /// Bond geometric coefficient
        /// </summary>
        /// <param name="kg">K_g value - depends on reinforcement diameter</param>
        /// <param name="diameter">Diameter [m]</param>
        /// <returns></returns>
        public override double Gb(double kg, double diameter)
        {
            // For example, kg 2 with diameter 0.02 gives 100·EpsLimitConcrTension.
            return kg * EpsLimitConcrTension / diameter;
        }

        /// <summary>
        /// Mirrors the corner points of BasicDiagram and adds, for each side, the strain reached at
        /// 95 % and at lowLimit of the end stress, with compressive values negative. The local fck
        /// holds FcdUpd, not a characteristic strength.
        /// </summary>
        public override CharacteristicsDiagramPoints GetCharacteristicsDiagramPoint(double lowLimit)
        {
            CharacteristicsDiagramPoints result = new CharacteristicsDiagramPoints();

            double fck = FcdUpd;
            double eps2 = Eps2Upd;
            double e = E;

            result.minStrain = -EpsMin;
            result.maxStrain = EpsMax;
            // Past the peak, the end stress continues with slope E·creep, so with creep 0 it
            // equals −fck.
            result.minStress = -(fck + e * CreepCoefficient * (EpsMin - eps2));
            result.maxStress = fck * DiagramParamRt + (EpsMax - fck * DiagramParamRt / e) * DiagramParamRt * e;

            result.minStrain2 = -eps2;
            result.maxStrain2 = fck * DiagramParamRt / e;
            result.minStress2 = -fck;
            result.maxStress2 = fck * DiagramParamRt;

            // 95% of design
            double fd = result.minStress * 0.95;
            // An fd at or below the peak lies beyond the peak and is interpolated linearly between
            // peak and end; otherwise the rising branch is inverted. For example, creep 0 gives
            // minStress = −fck and fd = −0.95·fck, so bilinear returns 0.95·(−eps2) and parabolic
            // returns (1 − √0.05)·(−eps2) ≈ 0.776·(−eps2).
            if (fd <= result.minStress2)
            {
                double ImperfectionPart = (fd - result.minStress2) / (result.minStress - result.minStress2);
                result.minStrain95 = ImperfectionPart * (result.minStrain - result.minStrain2) + result.minStrain2;
            }
            else
            {
                if (DiagramType == ConcrDiagramType.Parabolic)
                {
                    double stressPart = fd / result.minStress2;

                    // Inverts σ = f·(1 − (1 − x)²) from BasicDiagram, giving x = 1 − √(1 − σ/f).
                    result.minStrain95 = (1 - Math.Pow((1 - stressPart), 1.0 / 2.0)) * result.minStrain2;
                }
                else
                {
                    double stressPart = fd / result.minStress2;

                    result.minStrain95 = stressPart * result.minStrain2;
                }
            }

            // Repeats the same search for the caller's fraction lowLimit of the end stress.
            fd = result.minStress * lowLimit;
            if (fd <= result.minStress2)
            {
                double ImperfectionPart = (fd - result.minStress2) / (result.minStress - result.minStress2);
                result.minStrainLow = ImperfectionPart * (result.minStrain - result.minStrain2) + result.minStrain2;
            }
            else
            {
                if (DiagramType == ConcrDiagramType.Parabolic)
                {
                    double stressPart = fd / result.minStress2;

                    result.minStrainLow = (1 - Math.Pow((1 - stressPart), 1.0 / 2.0)) * result.minStrain2;
                }
                else
                {
                    double stressPart = fd / result.minStress2;

                    result.minStrainLow = stressPart * result.minStrain2;
                }
            }

            double maxTensileStrain = EpsMax;
            // Beyond the cracking point, tension stress rises with slope E·DiagramParamRs up to
            // EpsMax. With fck 2e7, DiagramParamRt 1e-4 and E 3e10, cracking is at 2000 Pa and a
            // strain of about 6.7e-8.
            double maxTensileStress = result.maxStress2 + e * DiagramParamRs * (maxTensileStrain - result.maxStrain2);

            fd = maxTensileStress * 0.95;
            // Above the cracking stress the strain is interpolated on the post-cracking line;
            // below it, the strain is scaled on the initial linear part.
            if (fd >= result.maxStress2)
            {
                double part = (fd - result.maxStress2) / (maxTensileStress - result.maxStress2);
                result.maxStrain95 = part * (maxTensileStrain - result.maxStrain2) + result.maxStrain2;
            }
            else
            {
                double stressPart = fd / result.maxStress2;
                result.maxStrain95 = stressPart * result.maxStrain2;
            }

            fd = maxTensileStress * lowLimit;
            if (fd >= result.maxStress2)
            {
                double part = (fd - result.maxStress2) / (maxTensileStress - result.maxStress2);
                result.maxStrainLow = part * (maxTensileStrain - result.maxStrain2) + result.maxStrain2;
            }
            else
            {
                double stressPart = fd / result.maxStress2;
                result.maxStrainLow = stressPart * result.maxStrain2;
            }

            return result;
        }

        /// <summary>
        /// Points run from the compressive end through the peak, the optional parabola samples and
        /// the origin to the tension side, so strain increases along the polygon.
        /// </summary>
        private IPolygon2D BasicDiagram()
        {
            Polygon2D polygon = new Polygon2D();

            double fck = FcdUpd;
            double eps2 = Eps2Upd;
            double e = E;

            polygon.Add(new Point(-EpsMin, -(fck + e * CreepCoefficient * (EpsMin - eps2))));
            polygon.Add(new Point(-eps2, -fck));
            if (DiagramType == ConcrDiagramType.Parabolic)
            {
                double numpoint = 2;
                // Samples start at 0.9·eps2 and step down by a tenth of eps2. The 1e-6 tolerance
                // stops the loop before the origin, which is added once below.
                double step = eps2 / 10;
                double sterep = eps2 - step;

                while (IsGreater(sterep, 0.0, 1e-6))
                {
                    // With exponent 2 the curve is σ = fck·(1 − (1 − ε/eps2)²), which reaches fck
                    // exactly at eps2.
                    double stress = fck * (1 - Math.Pow(1 - sterep / eps2, numpoint));
                    polygon.Add(new Point(-sterep, -stress));
                    sterep -= step;
                }
            }

            polygon.Add(new Point(0.0, 0.0));

            // The tension peak is DiagramParamRt times the corrected compressive peak, reached on
            // slope E.
            double tensionStress = fck * DiagramParamRt;
            double tensionStrain = tensionStress / e;

            polygon.Add(new Point(tensionStrain, tensionStress));
            // The last point lies at strain EpsMin on a line of slope E·DiagramParamRs from the
            // tension peak.
            polygon.Add(new Point(EpsMin, tensionStress + e * DiagramParamRs * (EpsMin - tensionStrain)));

            return polygon;
        }

        protected override bool ValidDataObject(DRModel2DNonConformities nonconformities)
        {
            bool result = base.ValidDataObject(nonconformities);

            // Strains must satisfy 0 < eps2 < epsMin within 1e-10, and any breach records
            // IssueConcreteMaterialStrainValues.
            if (IsLessOrEqual(eps2, 0.0, 1e-10) || (IsLessOrEqual(epsMin, 0.0, 1e-10) || IsGreaterOrEqual(eps2, epsMin, 1e-10)))
            {
                result = false;
                AddNonconformity(nonconformities, typeof(IssueConcreteMaterialStrainValues));
            }

            // An fcd outside 1e5 to 1e8, beyond a 1e6 tolerance, records IssueConcreteMaterialFcd.
            if (IsLess(fcd, 1e5, 1e6) || IsGreater(fcd, 1e8, 1e6))
            {
                result = false;
                AddNonconformity(nonconformities, typeof(IssueConcreteMaterialFcd));
            }

            // A tensile strength outside 1e4 to 1e8 makes the object invalid.
            if (IsLess(fct, 1e4, 1e6) || IsGreater(fct, 1e8, 1e6))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// kc scales the peak strain and stress. Beyond −kc·epsc2, stress follows a line of slope
        /// E·creep; between there and zero it is E·ε (bilinear) or E·ε plus a quadratic term
        /// (parabolic); positive strain uses a tanh curve.
        /// </summary>
        public override double GetSigma(double eps, double kc)
        {
            double epsc2 = DiagramEps2;
            double Ec = E;
            double FcdLocal = DiagramFcd;
            double slope = Ec * CreepCoefficient;

            // At ε = −kc·epsc2 the first term vanishes, giving exactly −kc·DiagramFcd, so the
            // branches meet.
            if (eps <= kc * -epsc2)
            {
                return (eps + kc * epsc2) * slope - kc * FcdLocal;
            }

            if (eps <= 0)
            {
                if (DiagramType == ConcrDiagramType.Parabolic)
                {
                    return -FcdLocal / (epsc2 * epsc2) / (1 + CreepCoefficient) * (-1 + CreepCoefficient) / kc * eps * eps + Ec * eps;
                }

                return eps * Ec;
            }

            double tensionModulus = DiagramParamRt * Ec;
            double softeningModulus = DiagramParamRs * Ec;

            // The slope at zero equals EpsLimitConcrTension. For large strain tanh tends to 1, so
            // stress approaches tensionModulus + softeningModulus·ε.
            return tensionModulus * Math.Tanh((EpsLimitConcrTension - softeningModulus) / tensionModulus * eps) + softeningModulus * eps;
        }
        #endregion

        /// <summary>
        /// In these tolerance comparisons the strict forms need a margin larger than the tolerance,
        /// while the OrEqual forms also accept values within tolerance of the limit.
        /// </summary>
        private static bool IsGreater(double value, double limit, double tolerance)
        {
            return value - limit > tolerance;
        }

        private static bool IsLess(double value, double limit, double tolerance)
        {
            return limit - value > tolerance;
        }

        private static bool IsGreaterOrEqual(double value, double limit, double tolerance)
        {
            return limit - value <= tolerance;
        }

        private static bool IsLessOrEqual(double value, double limit, double tolerance)
        {
            return value - limit <= tolerance;
        }
    }
}
