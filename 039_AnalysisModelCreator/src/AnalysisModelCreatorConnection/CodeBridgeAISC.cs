namespace AnalysisModelCreatorConnection
{
    using System;
    using System.Linq;
    using AnalysisModel;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Libraries.Material.American;
    using SyneLin.Connections.Model;
    using SyneLin.ConnectionCalculator;

    /// <summary>
    /// We can use this class for AISC specific implementation.
    /// </summary>
    public class CodeBridgeAISC : ICodeBridge
    {
        /// <summary>
        /// Default HRSH factor for bolt resistance calculation.
        /// </summary>
        private const double FactorHrshShear = 0.75;

        /// <summary>
        /// Default HRSH factor for bolt bearing resistance calculation.
        /// </summary>
        private const double FactorHrshHole = 2.0;

        /// <summary>
        /// The meshing setup.
        /// </summary>
        private IMeshSetup msetup;

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeBridgeAISC"/> class.
        /// </summary>
        /// <param name="meshSetup">The original meshing setup.</param>
        public CodeBridgeAISC(IMeshSetup meshSetup)
        {
            this.msetup = meshSetup;
        }

        /// <summary>
        /// The ConcreteFc.
        /// </summary>
        /// <param name="matConcrete">The matConcrete<see cref="IMatConcrete?"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double ConcreteFc(GALVENO.StructModel.Libraries.Material.IMatConcrete matConcrete)
        {
            if (matConcrete == null)
            {
                return 0.0;
            }

            return matConcrete.Fc;
        }

        /// <summary>
        /// The BotlShearResistance.
        /// </summary>
        /// <param name="shearPlaneThread">The shearPlaneThread<see cref="bool"/>.</param>
        /// <param name="boltData">The boltData<see cref="BoltData"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double BotlShearResistance(bool shearPlaneThread, BoltData boltData)
        {
            // Nominal shear capacity is thread-side ultimate strength times core area;
            // shearPlaneThread is not used here, so threads in or out of the shear plane give the
            // same value.
            double shear = boltData.FubThread * boltData.AreaCore;

            // LRFD and IEC both count as LRFD in IsLRFD, so both get the 0.75 resistance factor;
            // every other design method is treated as allowable stress and divided by 2.
            if (this.IsLRFD())
            {
                shear *= FactorHrshShear;
            }
            else
            {
                shear /= 2;
            }

            return shear;
        }

        /// <summary>
        /// The BoltBearingResistance.
        /// </summary>
        /// <param name="boltData">The boltData<see cref="BoltData"/>.</param>
        /// <param name="fup">The fu of plate<see cref="double"/>.</param>
        /// <param name="thp">The thp<see cref="double"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double BoltBearingResistance(BoltData boltData, double fup, double thp)
        {
            double result = 0;
            if (this.IsLRFD())
            {
                // The bearing coefficient is FactorHrshHole; for example, a 20 mm core, 10 mm plate
                // and 400 MPa fu give 160 kN nominal, 120 kN under LRFD and 80 kN otherwise.
                result = boltData.DiameterCore * thp * FactorHrshHole * fup * FactorHrshShear;
            }
            else
            {
                result = boltData.DiameterCore * thp * FactorHrshHole * fup / 2;
            }

            return result;
        }

        /// <summary>
        /// The GetInteractionCoeff.
        /// </summary>
        /// <returns>The <see cref="double"/>.</returns>
        public double GetInteractionCoeff()
        {
            return 1.3;
        }

        /// <summary>
        /// The BoltPreloadForce.
        /// </summary>
        /// <param name="boltData">The boltData<see cref="BoltData"/>.</param>
        /// <param name="firctionCoeff">The firctionCoeff<see cref="double"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double BoltPreloadForce(BoltData boltData, double firctionCoeff)
        {
            // Preload starts as 1.13 times Fyth, and the friction factor from the mesh setup
            // multiplies it under LRFD but divides it otherwise, so a factor of zero gives
            // infinity on the allowable path.
            double tension = 1.13 * boltData.Fyth;

            if (this.IsLRFD())
            {
                tension *= this.msetup.FrictionFactorHRSH;
            }
            else
            {
                tension /= this.msetup.FrictionFactorHRSH;
            }

            return tension;
        }


        /// <summary>
        /// The FactorPreloadBoltFrictionSide.
        /// </summary>
        /// <param name="boltData">The boltData<see cref="BoltData"/>.</param>
        /// <param name="frictionCoeff">The frictionCoeff<see cref="double"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff)
        {
            return 1.0;
        }

        /// <summary>
        /// The FactorPreloadBolt.
        /// </summary>
        /// <param name="factorPreloadBolt">The factorPreloadBolt<see cref="double"/>.</param>
        /// <param name="boltData">The boltData<see cref="BoltData"/>.</param>
        /// <param name="frictionCoeff">The frictionCoeff<see cref="double"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff)
        {
            return 1.0;
        }

        /// <summary>
        /// Method for computing tensile strength of anchor bolt.
        /// </summary>
        /// <param name="boltData">The boltData<see cref="BoltData"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double GetAnchorTensileStrength(BoltData boltData)
        {
            // The anchor tensile stress is capped at 8.6E8 Pa, so the smallest of this cap, 1.9
            // Fyb and FubCore sets the stress applied over the shaft area.
            double fyk = 8.6E8;

            return new[] { fyk, 1.9 * boltData.Fyb, boltData.FubCore }.Min() *
                   boltData.BoltShaftArea;
        }

        /// <summary>
        /// The BoltTensionResistance.
        /// </summary>
        /// <param name="boltData">The boltData<see cref="BoltData"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double BoltTensionResistance(BoltData boltData)
        {
            if (boltData.IsAnchor)
            {
                // Anchors take the mesh setup's PhiTension rather than the LRFD or allowable split
                // that ordinary bolts get below.
                return this.GetAnchorTensileStrength(boltData) * this.msetup.PhiTension;
            }

            // Ordinary bolts use FubTension over the core area, with the same 0.75 or 1/2
            // reduction as shear.
            double ten = boltData.FubTension * boltData.AreaCore;

            if (this.IsLRFD())
            {
                ten *= FactorHrshShear;
            }
            else
            {
                ten /= 2.0;
            }

            return ten;
        }

        /// <summary>
        /// The GetFrictionFactors.
        /// </summary>
        /// <param name="alpha">The alpha<see cref="double"/>.</param>
        /// <param name="gamma">The gamma<see cref="double"/>.</param>
        public void GetFrictionFactors(out double alpha, out double gamma)
        {
            alpha = 1.0;
            gamma = 1;
        }

        /// <summary>
        /// The SeismicHardening.
        /// </summary>
        /// <param name="mat">The mat<see cref="IMaterial"/>.</param>
        /// <param name="defValue">The defValue<see cref="double"/>.</param>
        /// <param name="useCalcValue">The useCalcValue<see cref="bool"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue)
        {
            if (useCalcValue)
            {
                var steel = mat as IMatSteelASTM;
                if (steel != null)
                {
                    // The hardening is the mean of Fya and Fu relative to Fya; for example, Fya
                    // 345 MPa and Fu 450 MPa give 1.152, and any result over 1.2 is clipped to
                    // 1.2.
                    double coef = (steel.Fya + steel.Fu) / (2 * steel.Fya);

                    if (coef > 1.2)
                    {
                        coef = 1.2;
                    }

                    return coef;
                }
            }

            // Materials that are not ASTM steel, or calls with useCalcValue false, return defValue
            // unchanged.
            return defValue;
        }

        /// <summary>
        /// The CapacityCoefficient.
        /// </summary>
        /// <param name="mat">The mat<see cref="IMaterial"/>.</param>
        /// <param name="appOver">The appOver<see cref="bool"/>.</param>
        /// <param name="dz">The dz<see cref="DissipativeZoneSetting"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
        {
            string gr = mat.ToString();
            double appliedOver = 1.5;

            #region AISC capacity factor

            // The grade is found by substring match on the material's text, and the first matching
            // branch wins, so A529 Gr55 is tested before A529 Gr50; an unmatched grade keeps the
            // 1.5 default.
            if (gr.Contains("A36"))
            {
                appliedOver = 1.5;
            }
            else if (gr.Contains("A529") && gr.Contains("Gr55"))
            {
                appliedOver = 1.3;
            }
            else if (gr.Contains("A572") && gr.Contains("Gr50"))
            {
                appliedOver = 1.1;
            }
            else if (gr.Contains("A572") && gr.Contains("Gr65"))
            {
                appliedOver = 1.1;
            }
            else if (gr.Contains("A588") || gr.Contains("A652"))
            {
                appliedOver = 1.1;
            }
            else if (gr.Contains("A529") && gr.Contains("Gr50"))
            {
                appliedOver = 1.2;
            }
            else if (gr.Contains("A913") && gr.Contains("Gr50"))
            {
                appliedOver = 1.2;
            }
            else if (gr.Contains("A913") && gr.Contains("Gr65"))
            {
                appliedOver = 1.1;
            }

            if (mat is IMatSteelASTM matAstm)
            {
                // A value of 1.0 or more entered for an ASTM material overrides the grade table,
                // while anything below 1.0 is ignored.
                if (matAstm.AppliedOverstrengthFactorFromUi >= 1.0)
                {
                    appliedOver = matAstm.AppliedOverstrengthFactorFromUi;
                }
            }

            #endregion


            double result = 1.0;

            if (appOver)
            {
                result *= appliedOver;
            }

            // The allowable path scales the result by 1/1.5 even when overstrength is not applied;
            // for example, A36 with appOver gives 1.5 under LRFD and 1.0 otherwise.
            if (!this.IsLRFD())
            {
                result /= 1.5;
            }

            return result;
        }

        /// <summary>
        /// The WsMax.
        /// </summary>
        /// <param name="sigmaY">The sigmaY<see cref="double"/>.</param>
        /// <param name="epl">The epl<see cref="double"/>.</param>
        /// <param name="sigmaLim">The sigmaLim<see cref="double"/>.</param>
        /// <param name="steelFu">The steelFu<see cref="double"/>.</param>
        /// <param name="weldFu">The weldFu<see cref="double"/>.</param>
        /// <param name="safetyFactor">The safetyFactor<see cref="double"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double WsMax(double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu, double safetyFactor)
        {
            double wsm = 1.6;

            // Only IEC replaces the fixed 1.6 with a value that scales with the steel-to-weld
            // ultimate ratio; weldFu of zero produces infinity or NaN.
            if (this.msetup.DesignMethod == DesignMethod.IEC)
            {
                wsm = 1.4144271570014144 * (steelFu / weldFu);
            }

            return wsm;
        }

        /// <summary>
        /// Gets weld sigma limit.
        /// </summary>
        /// <param name="weldData">The parameters of weld between two parts.</param>
        /// <returns>Maximal stress.</returns>
        public double WeldSigmaLimit(IWeldData weldData)
        {
            // The weld limit is 0.6 of the weld ultimate stress times the mesh setup's weld
            // resistance factor.
            return 0.6 * weldData.SigmaUt * this.msetup.PhiWeld;
        }

        /// <summary>
        /// Gets hardening coefficient in dependency on design method.
        /// </summary>
        /// <param name="defValue">Default hardening value for LFRD</param>
        /// <returns>Hardening coefficient</returns>
        public double HardeningCoefficient(double defValue)
        {
            // The 0.75 shear factor is always returned, whatever the design method or defValue.
            return FactorHrshShear;
        }

        /// <summary>
        /// Gets weld CLW factor.
        /// </summary>
        /// <returns>CLW factor.</returns>
        public double WeldClwFactor()
        {
            return 1.0;
        }

        /// <summary>
        /// The GetCriticalMaterial.
        /// </summary>
        /// <param name="wld">The wld<see cref="IWeld"/>.</param>
        /// <returns>The <see cref="IMaterial"/>.</returns>
        public IMaterial GetCriticalMaterial(IWeld wld)
        {
            // The weld's first material is always taken as the critical one.
            return wld.Material1;
        }

        /// <summary>
        /// The Mrd.
        /// </summary>
        /// <param name="fy">The fy<see cref="double"/>.</param>
        /// <param name="d">The d<see cref="double"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double Mrd(double fy, double d)
        {
            // moment capacity around y axis
            double Wy = Math.Pow(d, 3) / 6;

            // Wy is the elastic section modulus of a square of side d; for example, d = 0.02 m
            // gives 1.333e-6 m3.
            return this.msetup.FactorFy * fy * Wy;
        }

        /// <summary>
        /// The Wtype.
        /// </summary>
        /// <param name="weldData">The weldData<see cref="IWeldData"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        public int Wtype(IWeldData weldData)
        {
            return 2;
        }

        /// <summary>
        /// The WtypeC1.
        /// </summary>
        /// <param name="weldData">The weldData<see cref="IWeldData"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double WtypeC1(IWeldData weldData)
        {
            return 1.0;
        }

        /// <summary>
        /// The WtypeC2.
        /// </summary>
        /// <param name="weldData">The weldData<see cref="IWeldData"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double WtypeC2(IWeldData weldData)
        {
            return 1.0;
        }

        /// <summary>
        /// The Mtype.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int Mtype()
        {
            return 3;
        }

        /// <summary>
        /// The SizeFactorCoeff.
        /// </summary>
        /// <param name="sizeFactor">The sizeFactor<see cref="double"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double SizeFactorCoeff(double sizeFactor)
        {
            return 1.0;
        }

        /// <summary>
        /// The IsLRFD.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        protected bool IsLRFD()
        {
            // IEC is grouped with LRFD for every factored/allowable choice in this class.
            return this.msetup.DesignMethod == DesignMethod.LRFD || this.msetup.DesignMethod == DesignMethod.IEC;
        }
    }
}
