namespace AnalysisModelCreatorConnection
{
    using System;
    using AnalysisModel;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Libraries.Material.AUS;
    using SyneLin.Connections.Model;
    using SyneLin.ConnectionCalculator;

    /// <summary>
    /// We can use this class for AUS specific implementation.
    /// </summary>
    public class CodeBridgeAUS : ICodeBridge
    {
        /// <summary>
        /// The meshing setup.
        /// </summary>
        private IMeshSetup msetup;

        /// <summary>
        /// Reduction of shear bolt resistance.
        /// </summary>
        private double phi = 0.8;

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeBridgeAUS"/> class.
        /// </summary>
        /// <param name="meshSetup">The original meshing setup.</param>
        public CodeBridgeAUS(IMeshSetup meshSetup)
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
            // The core ultimate strength is used for both shear cases, and the shaft area applies
            // unless the shear plane crosses the thread.
            double fubolt = boltData.FubCore;
            double area = boltData.BoltShaftArea;
            if (shearPlaneThread)
            {
                // The polynomial fit works in mm2, so the core area is converted from m2 and the
                // result converted back; for example, 314 mm2 gives about 290.3 mm2.
                double area_mm = (boltData.AreaCore * 1e+6);
                area = 1.63E-05
                       * area_mm * area_mm
                       + 0.91682 * area_mm
                       + 0.85375;
                area *= 1e-6;
            }

            double k_r = 1;  //Reduction of shear bolt resistance if bolt exceeding RHS holes
            // The resistance is 0.62 times phi 0.8 times k_r times fu times area; k_r is fixed at
            // 1 here.
            return 0.62 * this.phi * k_r * fubolt * area;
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
            // The bearing coefficient 3.2 is applied with no resistance factor in this method.
            return 3.2 * boltData.DiameterCore * thp * fup;
        }

        /// <summary>
        /// The GetInteractionCoeff.
        /// </summary>
        /// <returns>The <see cref="double"/>.</returns>
        public double GetInteractionCoeff()
        {
            return 1;
        }

        /// <summary>
        /// The BoltPreloadForce.
        /// </summary>
        /// <param name="boltData">The boltData<see cref="BoltData"/>.</param>
        /// <param name="firctionCoeff">The firctionCoeff<see cref="double"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double BoltPreloadForce(BoltData boltData, double firctionCoeff = 1.0)
        {
            double stress = GetMinimumPreBoltTension(boltData);

            double factor = 1.0;
            // The preload drops to 85 percent only when the bolt's own FrictionCoeff exceeds 1.0,
            // and the firctionCoeff argument is not used.
            if (boltData.FrictionCoeff > 1.0)
            {
                factor = 0.85;
            }

            return factor * stress;
        }

        /// <summary>
        /// Get minimaal bolt tension.
        /// </summary>
        /// <param name="boltData">The boltData<see cref="BoltData"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        protected double GetMinimumPreBoltTension(BoltData boltData)
        {
            // Bolts with fu of at least 1040 MPa use the higher tension table. Lookup is by exact
            // double equality on the core diameter in metres, so any value that is not exactly one
            // of these keys falls to the area-based default.
            if (boltData.FubCore >= 1040000000)
            {
                switch (boltData.DiameterCore)
                {
                    case 0.016: return 130000;
                    case 0.02: return 205000;
                    case 0.024: return 295000;
                    case 0.03: return 465000;
                    case 0.036: return 680000;
                    // Unlisted diameters get shaft area times 830 MPa for the high-strength set
                    // and times 600 MPa below.
                    default: return boltData.BoltShaftArea * 830000000;
                }
            }

            switch (boltData.DiameterCore)
            {
                case 0.016: return 95000;
                case 0.02: return 145000;
                case 0.024: return 210000;
                case 0.03: return 335000;
                case 0.036: return 490000;
                default: return boltData.BoltShaftArea * 600000000;
            }
        }

        /// <summary>
        /// The FactorPreloadBoltFrictionSide.
        /// </summary>
        /// <param name="boltData">The boltData<see cref="BoltData"/>.</param>
        /// <param name="frictionCoeff">The frictionCoeff<see cref="double"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff)
        {
            return 1;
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
            return factorPreloadBolt;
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
                // Anchor tension is the anchor's own PhiTension times its preload, not the
                // ultimate-strength expression used for bolts.
                return boltData.PhiTension * this.BoltPreloadForce(boltData, 1.0);
            }

            // For ordinary bolts this is phi 0.8 times core ultimate strength over the full shaft
            // area.
            return this.phi * boltData.FubCore * boltData.BoltShaftArea;
        }

        /// <summary>
        /// The GetFrictionFactors.
        /// </summary>
        /// <param name="alpha">The alpha<see cref="double"/>.</param>
        /// <param name="gamma">The gamma<see cref="double"/>.</param>
        public void GetFrictionFactors(out double alpha, out double gamma)
        {
            alpha = 1.0;
            gamma = 1.0;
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
            double appliedOver = 1.0;
            if (appOver)
            {
                if (mat is IMatSteelAUS matAsn)
                {
                    if (matAsn.AppliedOverstrengthFactorFromUi >= 1.0)
                    {
                        // Only a UI value of at least 1.0 on AUS steel is used, and it is reduced
                        // by 0.9; in every other case, including appOver false, the result is 1.0.
                        appliedOver = 0.9 * matAsn.AppliedOverstrengthFactorFromUi;
                    }
                }

            }

            return appliedOver;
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
            return defValue;
        }

        /// <summary>
        /// Gets weld sigma limit.
        /// </summary>
        /// <param name="weldData">The parameters of weld between two parts.</param>
        /// <returns>Maximal stress.</returns>
        public double WeldSigmaLimit(IWeldData weldData)
        {
            return 0.6 * weldData.SigmaUt * this.msetup.PhiWeld;
        }

        /// <summary>
        /// Gets hardening coefficient in dependency on design method.
        /// </summary>
        /// <param name="defValue">Default hardening value for LFRD</param>
        /// <returns>Hardening coefficient</returns>
        public double HardeningCoefficient(double defValue)
        {
            // A fixed 0.97 is returned, and defValue is not used.
            return 0.97;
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
            // IEC takes the same ratio-based limit as the AISC bridge, while every other method
            // keeps 1.6.
            if (this.msetup.DesignMethod == DesignMethod.IEC)
            {
                wsm = 1.4144271570014144 * (steelFu / weldFu);
            }

            return wsm;
        }

        /// <summary>
        /// The GetCriticalMaterial.
        /// </summary>
        /// <param name="wld">The wld<see cref="IWeld"/>.</param>
        /// <returns>The <see cref="IMaterial"/>.</returns>
        public IMaterial GetCriticalMaterial(IWeld wld)
        {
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

            return this.msetup.FactorFy * fy * Wy;
        }

        /// <summary>
        /// The Wtype.
        /// </summary>
        /// <param name="weldData">The weldData<see cref="IWeldData"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        public int Wtype(IWeldData weldData)
        {
            return 3;
        }

        /// <summary>
        /// The WtypeC1.
        /// </summary>
        /// <param name="weldData">The weldData<see cref="IWeldData"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double WtypeC1(IWeldData weldData)
        {
            return 1;
        }

        /// <summary>
        /// The WtypeC2.
        /// </summary>
        /// <param name="weldData">The weldData<see cref="IWeldData"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public double WtypeC2(IWeldData weldData)
        {
            return 1;
        }

        /// <summary>
        /// The Mtype.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int Mtype()
        {
            return 2;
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
    }
}
