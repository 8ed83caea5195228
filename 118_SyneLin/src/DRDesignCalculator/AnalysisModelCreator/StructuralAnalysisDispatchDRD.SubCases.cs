/*
 * Builds solver settings, load-step lists, member subdivision settings and convergence settings on
 * an analysis model. DispatchSubCases empties the model's algorithm settings and loading factors,
 * then calls RunSubCase once for each recognised sub-case type, passing that type's iteration
 * limit and tolerances from the setup. RunSubCase appends one Nlparm6 and, when incremental load
 * steps are on, one LSteps. Both are tagged with the same index from SubCaseTypeToIndex. The
 * instance methods write to the analysisModel field using analysisSetup values. ConfigureSolver
 * adds a single-iteration solver entry, the two member methods fill ParMemberSettings and
 * ConcreteParMemberSettings, and SetConvergenceSettings fixes the global tolerances.
 */
using AnalysisModel;
using SyneLin.DRDesign;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// Class for create analysis model for particular job
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {

        /// <summary>
        /// Sub-cases are handled in list order, so entries are appended in that order. A type
        /// listed twice gets two entries, and an empty list leaves both collections empty.
        /// </summary>
        internal static void DispatchSubCases(IList<SubCaseType> subCases, bool diagonalResStiff, IAnalysisModel analysisModel,
          DRDAnalysisModelSetup settings)
        {
            // Clearing first makes each call replace earlier settings; without it, repeated
            // dispatches would pile up entries from previous runs.
            analysisModel.AlgorithmSettings.Clear();
            analysisModel.LoadingFactors.Clear();

            foreach (var subCase in subCases)
            {
                // Each recognised case differs only in which setup values it passes as the
                // iteration limit and the two tolerance ratios.
                switch (subCase)
                {
                    case SubCaseType.Nonlinear:
                        RunSubCase(SubCaseType.Nonlinear, settings.MaxIterByLocalStep, false,
                            settings.ForceBasedConvergenceToleranceRatio, settings.DisplacementBasedConvergenceToleranceRatio,
                            diagonalResStiff, analysisModel, settings);
                        break;
                    case SubCaseType.NonlinearConstructPhase:
                        RunSubCase(SubCaseType.NonlinearConstructPhase, settings.ConstructPhaseMaxIterByLocalStep, false,
                            settings.ConstructPhaseForceToleranceRatio, settings.ConstructPhaseDisplacementToleranceRatio,
                            diagonalResStiff, analysisModel, settings);
                        break;
                    case SubCaseType.LinearBuckling:
                        RunSubCase(SubCaseType.LinearBuckling, settings.LinearBucklingSetRevertValue, false,
                            settings.LinearBucklingForceToleranceRatio, settings.LinearBucklingDisplacementToleranceRatio,
                            diagonalResStiff, analysisModel, settings);
                        break;
                    // Any other sub-case type adds no solver or load-step entry.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Builds one Nlparm6 from the caller's limit and tolerances plus shared setup values, adds
        /// it to AlgorithmSettings, and then optionally adds a matching LSteps.
        /// </summary>
        private static void RunSubCase(SubCaseType subCaseType, int maxIterByGlobalStep, bool isPlasticAnalysis, double forceBasedConvergenceToleranceRatio, double displacementBasedConvergenceToleranceRatio,
          bool diagonalResStiff, IAnalysisModel analysisModel, DRDAnalysisModelSetup settings)
        {
            Nlparm6 nlparm = AnalysisModelFactory.CreateNlparm6();
            nlparm.SetType(SubCaseTypeToIndex(subCaseType));
            nlparm.SetUseInitStiff(true);
            nlparm.SetMaxIterByGlobalStep(maxIterByGlobalStep);
            nlparm.SetCutBackMode(settings.StepsReduceStrategy);

            // Diagonalized stiffness is used only when both flags are true. For example,
            // diagonalResStiff true with UseDiagonalizedStiffness false gives false.
            nlparm.SetDiagonalizedStiff(diagonalResStiff && settings.UseDiagonalizedStiffness);
            // These two ratios are fixed here and do not depend on the sub-case or the setup.
            nlparm.SetUnbalLdispRelFtol(0.0001);
            nlparm.SetUnbalForceRelFtol(1d);
            nlparm.SetMaxLineSearch(settings.BisectionCount);
            nlparm.SetLinearSoeTol(settings.LinearSoeTol);
            nlparm.SetPlasticAnalysis(isPlasticAnalysis);
            // Only these last two setters take the per-sub-case tolerance ratios passed in by
            // DispatchSubCases.
            nlparm.SetPlasticAbsFtol(forceBasedConvergenceToleranceRatio);
            nlparm.SetDisplacementConvergenceTol(displacementBasedConvergenceToleranceRatio);

            analysisModel.AlgorithmSettings.Add(nlparm);

            //Create load steps for the sub case
            if (settings.UseIncrementalLoadSteps)
            {
                LSteps lstep = AnalysisModelFactory.CreateLSteps();
                lstep.SetType(SubCaseTypeToIndex(subCaseType));
                // Emptying the step list guarantees that only the increments added below are
                // present.
                lstep.ClearSteps();
                // One step is added per increment, in the order GetLoadIncrements yields them.
                foreach (var loadIncrement in GetLoadIncrements(subCaseType, settings))
                {
                    lstep.AddStepWithRelativeLoads(loadIncrement);
                }

                analysisModel.LoadingFactors.Add(lstep);
            }
        }

        /// <summary>
        /// Works like RunSubCase, but caps iterations at one, turns diagonalized stiffness off, and
        /// sets no force or displacement tolerance ratios; it reads the instance fields instead of
        /// parameters.
        /// </summary>
        private void ConfigureSolver(int subCaseIndex)
        {
            Nlparm6 nlparm = AnalysisModelFactory.CreateNlparm6();
            nlparm.SetType(subCaseIndex);
            nlparm.SetUseInitStiff(true);
            nlparm.SetMaxIterByGlobalStep(1);
            nlparm.SetCutBackMode(analysisSetup.StepsReduceStrategy);

            nlparm.SetDiagonalizedStiff(false);
            nlparm.SetUnbalLdispRelFtol(0.0001);
            nlparm.SetUnbalForceRelFtol(1d);
            nlparm.SetMaxLineSearch(analysisSetup.BisectionCount);
            nlparm.SetLinearSoeTol(analysisSetup.LinearSoeTol);
            nlparm.SetPlasticAnalysis(false);

            analysisModel.AlgorithmSettings.Add(nlparm);
        }

        /// <summary>
        /// memberMaxXdici must hold at least one entry, because Enumerable.Max throws
        /// InvalidOperationException on an empty sequence.
        /// </summary>
        private void ApplyMemberLimits(IDictionary<MemberPart2D, int> memberLineIdDici, IDictionary<MemberPart2D, double> memberMaxXdici)
        {
            analysisModel.ParMemberSettings.SetType(analysisSetup.ParMemberType);
            analysisModel.ParMemberSettings.SetIncrUpOption(analysisSetup.ParMemberIncrUpOption);
            analysisModel.ParMemberSettings.SetSubDivOption(analysisSetup.ParMemberSubDivOption);
            analysisModel.ParMemberSettings.SetLengthOption(analysisSetup.ParMemberLengthOption);
            double maxXlimit = memberMaxXdici.Max(x => x.Value);
            // The longitudinal limit is twice the largest value; for example, values 1.2 and 3.0
            // give 6.0.
            analysisModel.ParMemberSettings.SetLonLimit(2 * maxXlimit);

            // Only the keys are added, so the int values in memberLineIdDici have no effect here.
            foreach (KeyValuePair<MemberPart2D, int> kv in memberLineIdDici)
            {
                analysisModel.ParMemberSettings.Members.Add(kv.Key);
            }
        }

        /// <summary>
        /// Same pattern as ApplyMemberLimits, with extra ratio and persist-element settings, and
        /// the same non-empty requirement on memberMaxXdici.
        /// </summary>
        private void ApplyScaledMemberLimits(IDictionary<MemberPart2D, int> memberLineIdDici, IDictionary<MemberPart2D, double> memberMaxXdici, int concretePersistEleId)
        {
            analysisModel.ConcreteParMemberSettings.SetType(analysisSetup.ConcreteParMemberType);
            analysisModel.ConcreteParMemberSettings.SetIncrUpOption(analysisSetup.ConcreteParMemberIncrUpOption);
            analysisModel.ConcreteParMemberSettings.SetSubDivOption(analysisSetup.ConcreteParMemberSubDivOption);
            analysisModel.ConcreteParMemberSettings.SetLengthOption(analysisSetup.ConcreteParMemberLengthOption);
            analysisModel.ConcreteParMemberSettings.SetMaxKSpRatioNum(analysisSetup.ParMemberMaxKSpRatioNum);
            analysisModel.ConcreteParMemberSettings.SetPersistElementId(concretePersistEleId);
            analysisModel.ConcreteParMemberSettings.SetMaxKSpRatioDyn(analysisSetup.ParMemberMaxKSpRatioDyn);
            double maxXlimit = memberMaxXdici.Max(x => x.Value);
            // Here the factor is 1.5, so values 1.2 and 3.0 give 4.5.
            analysisModel.ConcreteParMemberSettings.SetLonLimit(1.5 * maxXlimit);

            foreach (KeyValuePair<MemberPart2D, int> kv in memberLineIdDici)
            {
                analysisModel.ConcreteParMemberSettings.Members.Add(kv.Key);
            }
        }

        /// <summary>
        /// All values are constants except the energy tolerance, which comes from Tolerance.
        /// </summary>
        private void SetConvergenceSettings()
        {
            analysisModel.ConvergenceSettings.SetForceTolerance(0.0001);
            analysisModel.ConvergenceSettings.SetDisplacementTolerance(0.02);
            analysisModel.ConvergenceSettings.SetEnergyTolerance(Tolerance);
            analysisModel.ConvergenceSettings.SetMaxIterations(1000);
        }
    }
}
