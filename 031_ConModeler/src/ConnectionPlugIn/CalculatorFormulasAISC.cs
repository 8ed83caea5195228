/*
 * Implements ICalculatorFormulas for AISC by storing inputs and factors on a result record; apart
 * from one quotient, nothing is computed. Each Set method takes a BoltCheckResData and writes
 * fields from the given bolt, bearing or anchor data, from plain arguments, and from the injected
 * ISteelSetupAISC, which supplies the phi, omega and reduction factors. Several methods write the
 * same fields: SlottedHole, Vrks, Vrks_k, Vrks_gammaMs, Fnt and Fnv. When more than one of them
 * runs on the same record, the last call decides what it holds.
 */
using GALVENO.Services.Setup.Steel;
using GALVENO.Services.Setup.Steel.American;
using GALVENO.Services.Setup.Steel.British;
using SyneLin.ConnectionCalculator;

namespace ConModeler.ConnectionPlugIn
{
    public class CalculatorFormulasAISC : ICalculatorFormulas
    {
        /// <summary>
        /// Factors are read from this setup each time a method runs, not at construction, so a
        /// record gets whatever the setup returns at that moment.
        /// </summary>
        protected ISteelSetupAISC steelSetup;

        /// <summary>
        /// A null setup is accepted here. It only surfaces as a NullReferenceException in the
        /// methods that read factors from it: bolt tension/shear, friction, anchor and concrete
        /// edge.
        /// </summary>
        public CalculatorFormulasAISC(ISteelSetupAISC steelSetup)
        {
            this.steelSetup = steelSetup;
        }

        /// <summary>
        /// GrossArea is written to both A_ftrd and Ab, so after this call the two fields always
        /// hold the same value; the six phi/omega values come straight from the setup.
        /// </summary>
        public void SetFormulasBoltTensionShear(BoltCheckResData boltCheckResData, BoltData boltData)
        {
            boltCheckResData.Asd = boltData.Asd;
            boltCheckResData.A_ftrd = boltData.GrossArea;
            boltCheckResData.Fnt = boltData.Fnt;
            boltCheckResData.Fnv = boltData.Fnv;

            //AISC
            boltCheckResData.BoltTensileShear_Omega    = steelSetup.BoltTensileShear_Omega;
            boltCheckResData.BoltTensileShear_Phi      = steelSetup.BoltTensileShear_Phi;
            boltCheckResData.BoltTensileShearCombined_Phi = steelSetup.BoltTensileShearCombined_Phi;
            boltCheckResData.BoltTensileShearCombined_Omega = steelSetup.BoltTensileShearCombined_Omega;
            boltCheckResData.BoltBearing_Phi               = steelSetup.BoltBearing_Phi;
            boltCheckResData.BoltBearing_Omega             = steelSetup.BoltBearing_Omega;
            boltCheckResData.Ab = boltData.GrossArea;
        }

        public  void SetFormulasDataPunching(BoltCheckResData boltCheckResData, 
                                                       double plateFu, 
                                                       double th, 
                                                       double dm)
        {
        }

        /// <summary>
        /// Mass_fbrd receives bearingData.Alpha_b1, so code reading Mass_fbrd gets that value.
        /// SlottedHole written here is replaced if SetFormulaDataFriction later runs on the same
        /// record.
        /// </summary>
        public  void SetFormulasDataBearing(BoltCheckResData boltCheckResData, BearingData bearingData)
        {
            boltCheckResData.D_fbrd         = bearingData.D_fbrd;
            boltCheckResData.Th_fbrd        = bearingData.Th_fbrd;
            boltCheckResData.Fu_bearing     = bearingData.Fu;
            boltCheckResData.Mass_fbrd      = bearingData.Alpha_b1;
            boltCheckResData.SlottedHole    = bearingData.SlottedHole;
        }

        /// <summary>
        /// The setup's slip factors are written first and then replaced by fixed values for a
        /// slotted hole. With slottedHole true, the setup's values never remain on the record.
        /// </summary>
        public  void SetFormulaDataFriction(BoltCheckResData boltCheckResData, double fpc, double gammM3, bool slottedHole, double ny)
        {
            boltCheckResData.Ny             = ny;
            boltCheckResData.Fpc            = fpc;
            boltCheckResData.BoltSlipRes_Phi = steelSetup.BoltSlipRes_Phi;
            boltCheckResData.BoltSlipRes_Omega = steelSetup.BoltSlipRes_Omega;
            boltCheckResData.SlottedHole    = slottedHole;
            // This check must stay after the setup assignments. If it moved above them, the setup
            // values would overwrite the slotted-hole values, e.g. Phi 0.7 and Omega 2.14 would be
            // lost.
            if (slottedHole)
            {
                boltCheckResData.BoltSlipRes_Phi = 0.7;
                boltCheckResData.BoltSlipRes_Omega = 2.14;
            }
        }

        /// <summary>
        /// The calculation's Nrkc is stored under Nrkc0, and ReductionFactorTension is taken from
        /// the setup, not from the anchor calculation.
        /// </summary>
        public void SetFormulaDataAnchor(BoltCheckResData boltCheckResData, AnchorCalculation anchorCalculation)
        {
            boltCheckResData.Acn                   = anchorCalculation.Acn;
            boltCheckResData.Ac0                   = anchorCalculation.Ac0;
            boltCheckResData.N0rkc                 = anchorCalculation.N0rkc;
            boltCheckResData.Psis                  = anchorCalculation.Psis;
            boltCheckResData.GammaC                = anchorCalculation.GammaC;
            boltCheckResData.GammaInstN            = anchorCalculation.GammaInstN;
            boltCheckResData.Nrkc0                 = anchorCalculation.Nrkc;
            boltCheckResData.Heff                  = anchorCalculation.Heff;
            boltCheckResData.Fc                    = anchorCalculation.Fc;
            boltCheckResData.ReductionFactorTension = steelSetup.ReductionFactorTension;
        }

        /// <summary>
        /// Sets Grouting false and AnchorShear true. The AnchorShear flag makes
        /// DetailViewFactoryEN.AnchorChekResultDetails pick its eleven-row list. k lands in Vrks_k,
        /// the same field SetFormulaDataConcretePryOutfailure writes.
        /// </summary>
        public void SetFormulaDataAnchorShear(BoltCheckResData boltCheckResDataTemp,
                                                         double vrk,
                                                         double k,
                                                         double fu,
                                                         double ass,
                                                         double gammaMsShear)
        {
            boltCheckResDataTemp.Vrks = vrk;
            boltCheckResDataTemp.Vrks_k = k;
            boltCheckResDataTemp.Vrks_as = ass;
            boltCheckResDataTemp.Vrks_fuk = fu;
            boltCheckResDataTemp.Vrks_gammaMs = gammaMsShear;
            boltCheckResDataTemp.Grouting = false;
            boltCheckResDataTemp.AnchorShear = true;
        }

        /// <summary>
        /// Sets Grouting true and AnchorShear true, and stores the moment, alfaM and lever arm
        /// instead of k, as and fuk. Those three keep whatever an earlier call left on the record.
        /// </summary>
        public void SetFormulaDataAnchorShearArm(BoltCheckResData boltCheckResDataTemp,
                                                            double vrk,
                                                            double alfaM,
                                                            double mrks,
                                                            double leverArm,
                                                            double gammaMsShear)
        {
            boltCheckResDataTemp.Vrks = vrk;
            boltCheckResDataTemp.Vrks_Mrks = mrks;
            boltCheckResDataTemp.Vrks_alfaM = alfaM;
            boltCheckResDataTemp.Vrks_gammaMs = gammaMsShear;
            boltCheckResDataTemp.Vrks_l = leverArm;
            boltCheckResDataTemp.Grouting = true;
            boltCheckResDataTemp.AnchorShear = true;
        }

        /// <summary>
        /// Length is stored as Alength and c as Ce. ReductionFactorShear comes from the setup.
        /// </summary>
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
            boltCheckResDataTemp.ReductionFactorShear = steelSetup.ReductionFactorShear;
        }

        /// <summary>
        /// Overwrites Vrks_k, so whichever runs last on a record, this or
        /// SetFormulaDataAnchorShear, decides its value.
        /// </summary>
        public void SetFormulaDataConcretePryOutfailure(BoltCheckResData boltCheckResDataTemp, double vrkcp, double k, double nrkc_cp)
        {
            boltCheckResDataTemp.vrkcp = vrkcp;
            boltCheckResDataTemp.Vrks_k = k;
        }

        public void SetFormulasWelds(WeldCheckResData weldResData)
        {
        }

        public void SetGamma(BoltCheckResData boltCheckResDataTemp, double gammaInst, double gammac)
        {
        }

        public void SetAnchorInteraction(BoltCheckResData boltCheckResDataTemp, double betaN, double betaV, double alfa)
        {
        }

        public void InteractionTensionShear(BoltCheckResData boltCheckResDataTemp, double fved, double fvrd, double fted, double ftrd, BoltData boltData)
        {
            boltCheckResDataTemp.Fnt = boltData.Fnt;
            boltCheckResDataTemp.Fnv = boltData.Fnv;
            // Frv is shear force per gross area, using double division. For example, fved 30000
            // with GrossArea 245 gives about 122.45. A zero GrossArea gives infinity, or NaN when
            // fved is also zero.
            boltCheckResDataTemp.Frv = fved / boltData.GrossArea;

            boltCheckResDataTemp.Fntt = boltData.Fntt;
            boltCheckResDataTemp.BotlTensionResistanceCombined = boltData.BotlTensionResistanceCombined;
        }
    }
}
