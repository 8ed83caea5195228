using GALVENO.Services.Setup.Steel.ECEN;
using SyneLin.ConnectionCalculator;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Fills the EN 1993-1-8 (and EN 1992-4 for anchors) inputs of the check result records, so the
    /// report can print the formulas with the values that CalculatorEN used; the partial factors
    /// come from the steel setup.
    /// </summary>
    public class CalculatorFormulasEN : ICalculatorFormulas
    {
        /// <summary>Source of gammaM2 copied into the bolt and weld records.</summary>
        protected ISteelSetupECEN steelSetup;

        public CalculatorFormulasEN(ISteelSetupECEN steelSetup)
        {
            this.steelSetup = steelSetup;
        }

        private double GammaM2 => steelSetup.GammaM2;

        /// <summary>Table 3.4: Ft,Rd = c k2 fub As / gammaM2 and Fv,Rd = beta_p alpha_v fub A / gammaM2, as CalculatorEN works them out.</summary>
        public void SetFormulasBoltTensionShear(BoltCheckResData boltCheckResData, BoltData boltData)
        {
            boltCheckResData.Fub = boltData.StressUltimate;
            boltCheckResData.A_ftrd = boltData.EffectiveArea;
            boltCheckResData.A_fvrd = boltData.EffectiveArea;
            boltCheckResData.Ab = boltData.GrossArea;
            boltCheckResData.K2 = 0.9;
            boltCheckResData.Alfa_v = CalculatorEN.AlphaV(boltData);
            boltCheckResData.Betap = boltData.BetaFactor;
            boltCheckResData.DecreaseFtrd = boltData.DecreaseFtrd > 1e-3 ? boltData.DecreaseFtrd : 1.0;
            boltCheckResData.GammaM2 = GammaM2;
        }

        /// <summary>Table 3.4: Bp,Rd = 0.6 pi dm tp fu / gammaM2.</summary>
        public void SetFormulasDataPunching(BoltCheckResData boltCheckResData, double plateFu, double th, double dm)
        {
            boltCheckResData.Dm_Bprd = dm;
            boltCheckResData.Tp_Bprd = th;
            boltCheckResData.Fu_Bprd = plateFu;
            boltCheckResData.GammaM2 = GammaM2;
        }

        /// <summary>Table 3.4: Fb,Rd = k1 alpha_b fu d t / gammaM2 with its distances e1, e2, p1, p2 and d0.</summary>
        public void SetFormulasDataBearing(BoltCheckResData boltCheckResData, BearingData bearingData)
        {
            boltCheckResData.D_fbrd = bearingData.D_fbrd;
            boltCheckResData.Th_fbrd = bearingData.Th_fbrd;
            boltCheckResData.Fu_bearing = bearingData.Fu;
            boltCheckResData.K1 = bearingData.K1;
            boltCheckResData.Kt = bearingData.Kt;
            boltCheckResData.Alpha_b = bearingData.Alpha_b;
            boltCheckResData.Mass_fbrd = bearingData.Alpha_b1;
            boltCheckResData.SlottedHole = bearingData.SlottedHole;
            boltCheckResData.ApplyBearingCheck = bearingData.ApplyBearingCheck;
            boltCheckResData.BearingEdgeDist_e1_EN = bearingData.BearingEdgeDist_e1_EN;
            boltCheckResData.BearingEdgeDist_e2_EN = bearingData.BearingEdgeDist_e2_EN;
            boltCheckResData.BearingInterDist_p1_EN = bearingData.BearingInterDist_p1_EN;
            boltCheckResData.BearingInterDist_p2_EN = bearingData.BearingInterDist_p2_EN;
            if (bearingData.d0 > 0.0)
            {
                boltCheckResData.BoreHoleDiameter = bearingData.d0;
            }

            boltCheckResData.GammaM2 = GammaM2;
        }

        /// <summary>3.9.2: Fs,Rd = ks n mu (Fp,C - 0.8 Ft,Ed) / gammaM3.</summary>
        public void SetFormulaDataFriction(BoltCheckResData boltCheckResData, double fpc, double gammM3, bool slottedHole, double ny)
        {
            boltCheckResData.Ny = ny;
            boltCheckResData.Fpc = fpc;
            boltCheckResData.GammaM3 = gammM3;
            boltCheckResData.SlottedHole = slottedHole;
        }

        /// <summary>EN 1992-4 7.2.1.4: NRk,c = N0Rk,c Ac,N / A0c,N psi_s,N ...</summary>
        public void SetFormulaDataAnchor(BoltCheckResData boltCheckResData, AnchorCalculation anchorCalculation)
        {
            boltCheckResData.Acn = anchorCalculation.Acn;
            boltCheckResData.Ac0 = anchorCalculation.Ac0;
            boltCheckResData.N0rkc = anchorCalculation.N0rkc;
            boltCheckResData.Psis = anchorCalculation.Psis;
            boltCheckResData.GammaC = anchorCalculation.GammaC;
            boltCheckResData.GammaInstN = anchorCalculation.GammaInstN;
            boltCheckResData.Nrkc0 = anchorCalculation.Nrkc;
            boltCheckResData.Heff = anchorCalculation.Heff;
            boltCheckResData.Fc = anchorCalculation.Fc;
        }

        /// <summary>EN 1992-4 7.2.2.3.1: VRk,s = k7 0.5 As fuk / gammaMs, without lever arm.</summary>
        public void SetFormulaDataAnchorShear(BoltCheckResData boltCheckResDataTemp, double vrk, double k, double fu, double ass, double gammaMsShear)
        {
            boltCheckResDataTemp.Vrks = vrk;
            boltCheckResDataTemp.Vrks_k = k;
            boltCheckResDataTemp.Vrks_as = ass;
            boltCheckResDataTemp.Vrks_fuk = fu;
            boltCheckResDataTemp.Vrks_gammaMs = gammaMsShear;
            boltCheckResDataTemp.Grouting = false;
            boltCheckResDataTemp.AnchorShear = true;
        }

        /// <summary>EN 1992-4 7.2.2.3.2: VRk,s,M = alpha_M MRk,s / l, for anchors bent under shear.</summary>
        public void SetFormulaDataAnchorShearArm(BoltCheckResData boltCheckResDataTemp, double vrk, double alfaM, double mrks, double leverArm, double gammaMsShear)
        {
            boltCheckResDataTemp.Vrks = vrk;
            boltCheckResDataTemp.Vrks_Mrks = mrks;
            boltCheckResDataTemp.Vrks_alfaM = alfaM;
            boltCheckResDataTemp.Vrks_gammaMs = gammaMsShear;
            boltCheckResDataTemp.Vrks_l = leverArm;
            boltCheckResDataTemp.Grouting = true;
            boltCheckResDataTemp.AnchorShear = true;
        }

        /// <summary>4.5.3.2(6): fu / (beta_w gammaM2); fu and beta_w are set by the caller.</summary>
        public void SetFormulasWelds(WeldCheckResData weldResData)
        {
            weldResData.GammaM2 = GammaM2;
        }

        public void SetGamma(BoltCheckResData boltCheckResDataTemp, double gammaInst, double gammac)
        {
            boltCheckResDataTemp.GammaInstN = gammaInst;
            boltCheckResDataTemp.GammaC = gammac;
        }

        /// <summary>EN 1992-4 7.2.3: (NEd/NRd)^alpha + (VEd/VRd)^alpha &lt;= 1.</summary>
        public void SetAnchorInteraction(BoltCheckResData boltCheckResDataTemp, double betaN, double betaV, double alfa)
        {
            boltCheckResDataTemp.Interaction_BetaN = betaN;
            boltCheckResDataTemp.Interaction_BetaV = betaV;
            boltCheckResDataTemp.Interaction_Alfa = alfa;
        }

        /// <summary>EN 1992-4 7.2.2.5: VRk,c = V0Rk,c Ac,V / A0c,V psi_s,V psi_h,V psi_ec,V psi_alpha,V.</summary>
        public void SetFormulaDataConcreteEdgeFailure(BoltCheckResData boltCheckResDataTemp,
                                                      double v0rkc,
                                                      double acv,
                                                      double a0cv,
                                                      double psisv,
                                                      double psihv,
                                                      double psievc,
                                                      double psiav,
                                                      double dnom,
                                                      double length,
                                                      double c)
        {
            boltCheckResDataTemp.v0rkc = v0rkc;
            boltCheckResDataTemp.acv = acv;
            boltCheckResDataTemp.a0cv = a0cv;
            boltCheckResDataTemp.psisv = psisv;
            boltCheckResDataTemp.psihv = psihv;
            boltCheckResDataTemp.psievc = psievc;
            boltCheckResDataTemp.psiav = psiav;
            boltCheckResDataTemp.Dnom = dnom;
            boltCheckResDataTemp.Alength = length;
            boltCheckResDataTemp.Ce = c;
        }

        /// <summary>EN 1992-4 7.2.2.4: VRk,cp = k8 NRk,c.</summary>
        public void SetFormulaDataConcretePryOutfailure(BoltCheckResData boltCheckResDataTemp, double vrkcp, double k, double nrkc_cp)
        {
            boltCheckResDataTemp.vrkcp = vrkcp;
            boltCheckResDataTemp.Vrks_k = k;
            boltCheckResDataTemp.Nrkc_cp = nrkc_cp;
        }

        /// <summary>
        /// Table 3.4: Fv,Ed / Fv,Rd + Ft,Ed / (1.4 Ft,Rd); the report prints the value the dispatcher
        /// stores, with fub and gammaM2 of the bolt.
        /// </summary>
        public void InteractionTensionShear(BoltCheckResData boltCheckResDataTemp, double fved, double fvrd, double fted, double ftrd, BoltData boltData)
        {
            boltCheckResDataTemp.Fub = boltData.StressUltimate;
            boltCheckResDataTemp.GammaM2 = GammaM2;
        }
    }
}
