/*
 * Builds analysis-model property entries for a reinforcement definition and returns their indices,
 * creating each distinct entry once. Both builders resolve the steel and concrete material
 * diagrams by Uid and form a key. A key already present returns its stored index; otherwise
 * EvaluateSectionState supplies strain, stress and modulus, the entry is filled according to
 * IncludeTensionStiffening, added to its analysisModel manager, registered with Tracer and cached.
 * Bond entries are cached per definition in g.Bonds, and PBush20 entries in the shared nodeIndices
 * map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD 
    {
        /// <summary>
        /// Gathers the ultimate strain, ultimate stress, modulus and unloading flag that both
        /// builders share, all taken from FormulaHelper and analysisSetup.
        /// </summary>
        private void EvaluateSectionState(IMaterialDiagramReinfSteel md, IMaterialDiagramConcrete mdc, ReinforcementDefinition r, double fcd, out double strain, out double youngsModulus, out double stress, out bool unloadingCurve)
        {
            strain = FormulaHelper.GetUltimateStrain(mdc, analysisSetup.SafetyFactors, r.CountRebar);
            stress = FormulaHelper.GetUltimateStress(md, analysisSetup.SafetyFactors.YieldSteel, r.CountRebar, fcd,
                mdc);
            youngsModulus = FormulaHelper.GetYoungsModulus(analysisSetup);
            // A modulus within 1e-10 relative of 1 is divided by the strain, e.g. 1 / 0.002 = 500.
            if (ToleranceHelper.EqualsRelTol(youngsModulus, 1, 1E-10))
                youngsModulus = youngsModulus / strain;

            // Unloading is used only when both the steel diagram and the analysis setup enable it.
            unloadingCurve = md.GetUnloadingCurve() && analysisSetup.UnloadingCurve;
        }

        private int CalculateConcreteBondCapacity(DRCalcCase drCalculationCase, MemberPart2D mp, LoadCaseContext context, ReinforcementDefinition g, double fCd)
        {
            // FirstOrDefault gives null when no material has a matching Uid.
            IMaterialDiagramReinfSteel md = drCalculationCase.Materials.OfType<IMaterialDiagramReinfSteel>().FirstOrDefault(i => i.Uid == context.Reinforcement.MdReinfSteel.Uid);
            IMaterialDiagramConcrete mdc = drCalculationCase.Materials.OfType<IMaterialDiagramConcrete>()
                                               .FirstOrDefault(i => i.Uid == context.Reinforcement.MdConcrete?.Uid);
            ReinforcementKey dictKey = new ReinforcementKey(md, mdc, fCd);
            ConcreteReinforcementBond ss;
            // Reusing the cached bond keeps one model entry per steel, concrete and fCd
            // combination.
            if (g.Bonds.TryGetValue(dictKey, out ss))
            {
                return ss.Get_Index();
            }

            double strain, stress, youngsModulus;
            bool unloading;
            EvaluateSectionState(md, mdc, g, fCd, out strain, out youngsModulus, out stress, out unloading);
            ss = Test_ExaminationModel.CreateConcreteReinforcementBond();
            // The bond area is CountRebar · π · DiameterSquared.
            ss.Set_Area(g.CountRebar * Math.PI * g.DiameterSquared);
            if (IncludeTensionStiffening)
            {
                ss.Set_YoungModulus(fCd);
                ss.Set_YoungStress(strain);
                ss.Set_UnloadingCurve(unloading);
                ss.Set_PlasticModulus(stress);
                double alpha = ss.Get_YoungStress() / analysisSetup.SafetyFactors.YieldSteel;
                ss.Set_PlasticHardening(youngsModulus);
                // YoungModulus is rewritten from the values set above, e.g. fCd = 20, strain =
                // 0.002, stress = 500, YieldSteel = 1.15 and modulus 0.01 give (500 − 20 · 0.01 ·
                // 0.00174) / 0.99 ≈ 505.05.
                ss.Set_YoungModulus((ss.Get_PlasticModulus() -
                              ss.Get_YoungModulus() * ss.Get_PlasticHardening() * alpha) / (1 - ss.Get_PlasticHardening()));
            }
            else
            {
                // Without tension stiffening, fCd and strain are scaled by 1000, hardening is
                // fixed at 1 and unloading is off.
                ss.Set_YoungModulus(fCd*1000);
                ss.Set_YoungStress(strain*1000);
                ss.Set_PlasticHardening(1);
                ss.Set_UnloadingCurve(false);
                ss.Set_PlasticModulus(stress);
            }
            ss.Set_Material(Tracer.GetLabel());
            analysisModel.Get_ConcreteReinforcementBondMngr().Add(ss);
            bool b = Tracer.Register(ss, ss.Get_Index());
            // The bond is cached only after it is added and registered, so later calls return this
            // same index.
            g.Bonds.Add(dictKey, ss);
            return ss.Get_Index();
        }
     

        private int CalculateNetReinforcementCapacity(DRCalcCase drCalculationCase, MemberPart2D mp, LoadCaseContext context, ReinforcementDefinition g, IList<Tuple<WeightedLayer, double>> diameters, INetReinforcement n)
        {
            IMaterialDiagramReinfSteel md = drCalculationCase.Materials.OfType<IMaterialDiagramReinfSteel>().FirstOrDefault(i => i.Uid == context.Reinforcement.MdReinfSteel.Uid);
            IMaterialDiagramConcrete mdc = drCalculationCase.Materials.OfType<IMaterialDiagramConcrete>()
                .FirstOrDefault(i => i.Uid == context.Reinforcement.MdConcrete?.Uid);

            double m = 0;
            double v = 0;
            // v becomes the DY average weighted by Item2, and m the total weight; e.g. (DY 0.1, w
            // 2) and (DY 0.3, w 1) give m = 3 and v ≈ 0.167. An empty list leaves m = 0, so v is
            // NaN.
            foreach (var d in diameters)
            {
                v += d.Item1.DY * d.Item2;
                m += d.Item2;
            }

            v /= m;
            // a is the area per unit length; n receives it before a is scaled by the total weight
            // m.
            double a = g.CountRebar * Math.PI * (1.0 / g.Length_M) * g.DiameterSquared;
            n.Set_Area(a);
            a *= m;

            // The key includes the averaged v and the weighted area, so distinct layer mixes yield
            // distinct entries.
            ConcreteSteelKey dictKey = new ConcreteSteelKey(mdc, md, g.CountRebar, g.Length_M, v,a);

            if (nodeIndices.TryGetValue(dictKey, out int id) == true)
            {
                return id;
            }

            double strain, stress, youngsModulus;
            bool unloading;
            EvaluateSectionState(md, mdc, g, v, out strain, out youngsModulus, out stress, out unloading);

            // The weighted average v is used here in place of fcd, both for the section state and
            // as a factor of esModulus.
            double esModulus = v * a;
            double unloadCurvmin = strain * g.CountRebar * a * Math.PI / g.Length_M;
            double hardening = youngsModulus * unloadCurvmin;
            double esPYM = stress/analysisSetup.SafetyFactors.YieldSteel;
            PBush20 ss = Test_ExaminationModel.CreatePBush20();
            ss.Set_CalcComb(false);
            if (IncludeTensionStiffening)
            {
                ss.Set_EModulus(unloadCurvmin);
                ss.Set_PModulus((esModulus - hardening*esPYM)/(1 - youngsModulus));
                ss.Set_PHardening(hardening);
                ss.Set_UnloadCurve(unloading);
                ss.Set_UnloadCurvmin(stress);
            }
            else
            {
                ss.Set_EModulus(unloadCurvmin * 1000d);
                ss.Set_PModulus(esModulus * 1000d);
                ss.Set_PHardening(unloadCurvmin * 1000d);
                ss.Set_UnloadCurve(false);
                ss.Set_UnloadCurvmin(stress);
            }

            // Directional limits are NaN, FzMax is unbounded and ANetRatio is zero for every
            // entry, whichever branch was taken.
            ss.Set_Fmax(1E-05);
            ss.Set_FyN(double.NaN);
            ss.Set_FzN(double.NaN);
            ss.Set_FyP(double.NaN);
            ss.Set_FzP(double.NaN);
            ss.Set_FzMax(double.PositiveInfinity);
            ss.Set_ANetRatio(0.0);
            ss.Set_Material(Tracer.GetLabel());
            analysisModel.Get_PBush20Mngr().Add(ss);
            Tracer.Register(ss, ss.Get_Index());
            nodeIndices.Add(dictKey, ss.Get_Index());
            return ss.Get_Index();
        }
    }
}
