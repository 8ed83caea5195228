/*
 * Chooses the governing calculation case from nonlinear analysis results, works out which result
 * increment to read, and builds summary check rows. The ULS search methods scan the calculation
 * cases that have results, read each case's three last-increment values and the largest check
 * value over concrete, reinforcement, anchorage and tendons, and keep one extreme case.
 * GetExtremeCalcCase then picks between a ULS and an SLS candidate. The increment-index methods
 * map a requested increment onto a valid index, using the arc-length sub-cases or short/long-term
 * SLS model comparison. The SLS path switches the result's active model as a side effect, so
 * callers may find a different model active afterwards.
 */
using GALVENO;
using CI.Common.UnitConverters;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using System;
using System.Collections.Generic;
using System.Linq;
using static DRDModeler.DRDPlugIn.CheckSetupData;

namespace DRDModeler.DRDPlugIn
{
    public partial class CheckDispatcher
    {
        /// <summary>
        /// Get extreme 'ULS or SLS' calc case
        /// </summary>
        /// <param name="extrCalcCaseCombiULS">First calc case ULS - value is null if not found</param>
        /// <param name="extrCalcCaseCombiSLS">Second calc case SLS - value is null if not found</param>
        /// <param name="minValuePreCombiULS">Min value of Pre criteria in extrCalcCaseCombiULS</param>
        /// <param name="minValuePreCombiSLS">Min value of Pre criteria in extrCalcCaseCombiSLS</param>
        /// <param name="minValuePermCombiULS">Min value of Perm criteria in extrCalcCaseCombiULS</param>
        /// <param name="minValuePermCombiSLS">Min value of Perm criteria in extrCalcCaseCombiSLS</param>
        /// <param name="minValueVarCombiULS">Min value of Var criteria in extrCalcCaseCombiULS</param>
        /// <param name="minValueVarCombiSLS">Min value of Var criteria in extrCalcCaseCombiSLS</param>
        /// <param name="maxCheckCombiULS">Max check value  of in extrCalcCaseCombiULS</param>
        /// <param name="maxCheckCombiSLS">Max check value  of in extrCalcCaseCombiSLS</param>
        /// <param name="minValuePreCombi">Min value of Pre criteria in extrCalcCaseCombi</param>
        /// <param name="minValuePermCombi">Min value of Perm criteria in extrCalcCaseCombi</param>
        /// <param name="minValueVarCombi">Min value of Var criteria in extrCalcCaseCombi</param>
        /// <param name="maxCheckCombi">Max check value of in extrCalcCaseCombi</param>
        /// <returns>extrCalcCaseCombi - value is null if not found</returns>
        private DRCalcCase GetExtremeCalcCase(DRCalcCase extrCalcCaseCombiULS, DRCalcCase extrCalcCaseCombiSLS, double minValuePreCombiULS, double minValuePreCombiSLS, double minValuePermCombiULS, double minValuePermCombiSLS,
                                                                                                         double minValueVarCombiULS, double minValueVarCombiSLS, double maxCheckCombiULS, double maxCheckCombiSLS,
                                                                                            out double minValuePreCombi, out double minValuePermCombi, out double minValueVarCombi, out double maxCheckCombi)
        {
            // The governing side is decided by the Var values first, then Perm, then Pre; NotSet
            // means no decision yet, and the max check values settle it further down.
            CombinationType type = CombinationType.NotSet;
            // With both candidates present, a criterion decides only when exactly one side's value
            // equals 1 (tolerance 0.001); if both or neither equal 1, the next criterion or the
            // max check decides.
            if (extrCalcCaseCombiULS != null && extrCalcCaseCombiSLS != null)
            {
                // Example: ULS Var 1.0 and SLS Var 0.7 gives SLS, because the side whose value
                // stays below 1 is chosen.
                if (minValueVarCombiULS.IsEqual(1, 0.001) || minValueVarCombiSLS.IsEqual(1, 0.001))
                {
                    // Both sides at 1 give no winner here; Perm and Pre are then not consulted,
                    // because this branch already matched.
                    if (minValueVarCombiULS.IsEqual(1, 0.001) && minValueVarCombiSLS.IsEqual(1, 0.001))
                    {
                        type = CombinationType.NotSet;
                    }
                    else
                    {
                        // Only one side is 1 here, so the other side is taken.
                        type = minValueVarCombiULS.IsEqual(1, 0.001) ? CombinationType.SLS : CombinationType.ULS;
                    }
                }
                else if (minValuePermCombiULS.IsEqual(1, 0.001) || minValuePermCombiSLS.IsEqual(1, 0.001))
                {
                    // Same rule as for Var, reached only when neither Var value equals 1.
                    if (minValuePermCombiULS.IsEqual(1, 0.001) && minValuePermCombiSLS.IsEqual(1, 0.001))
                    {
                        type = CombinationType.NotSet;
                    }
                    else
                    {
                        type = minValuePermCombiULS.IsEqual(1, 0.001) ? CombinationType.SLS : CombinationType.ULS;
                    }
                }
                else if (minValuePreCombiULS.IsEqual(1, 0.001) || minValuePreCombiSLS.IsEqual(1, 0.001))
                {
                    // Same rule again for Pre, reached only when neither Var nor Perm values equal
                    // 1.
                    if (minValuePreCombiULS.IsEqual(1, 0.001) && minValuePreCombiSLS.IsEqual(1, 0.001))
                    {
                        type = CombinationType.NotSet;
                    }
                    else
                    {
                        type = minValuePreCombiULS.IsEqual(1, 0.001) ? CombinationType.SLS : CombinationType.ULS;
                    }
                }
                else
                {
                    type = CombinationType.NotSet;
                }
            }
            else
            {
                // With one candidate missing, the present one is taken; with both missing this
                // yields SLS, which is harmless because the return below gives null in that case.
                type = extrCalcCaseCombiULS != null ? CombinationType.ULS : CombinationType.SLS;
            }

            // najdu extrem podle maxcheck (nezaħel mć podle toho minvalue)
            if (type == CombinationType.NotSet)
            {
                // Operator precedence reads this as IsNaN(ULS) || (SLS is a number && ULS > SLS).
                // ULS check NaN gives ULS; SLS NaN with ULS numeric gives SLS; ULS 0.8 vs SLS 0.5
                // gives ULS; equal values (within 0.001) give SLS.
                type = double.IsNaN(maxCheckCombiULS) || !double.IsNaN(maxCheckCombiSLS) && maxCheckCombiULS.IsGreater(maxCheckCombiSLS, 0.001) ? CombinationType.ULS : CombinationType.SLS;
            }

            // The out values always come from the chosen side, even when that side's case is null.
            if (type == CombinationType.ULS)
            {
                minValuePreCombi = minValuePreCombiULS;
                minValuePermCombi = minValuePermCombiULS;
                minValueVarCombi = minValueVarCombiULS;
                maxCheckCombi = maxCheckCombiULS;
            }
            else
            {
                minValuePreCombi = minValuePreCombiSLS;
                minValuePermCombi = minValuePermCombiSLS;
                minValueVarCombi = minValueVarCombiSLS;
                maxCheckCombi = maxCheckCombiSLS;
            }

            // Null only when both candidates are null; otherwise the case of the chosen side,
            // which is non-null in every path that reaches here with one candidate present.
            return extrCalcCaseCombiULS == null && extrCalcCaseCombiSLS == null ? null : type == CombinationType.ULS ? extrCalcCaseCombiULS : extrCalcCaseCombiSLS;
        }

        /// <summary>
        /// This function search a calc case with extreme values over all calc cases
        /// </summary>
        /// <param name="calcCases">Calc cases</param>
        /// <param name="minValuePre">Min value for pre criteria</param>
        /// <param name="minValuePerm">Min value for perm criteria</param>
        /// <param name="minValueVar">Min value for var criteria</param>
        /// <param name="maxCheckValue">Max check criteria (Check 'Calculated strains', 'Crack width', 'Stress limitation')</param>
        /// <returns>Calc case with extreme values</returns>
        private DRCalcCase GetExtremeULSCalcCaseCombi(IEnumerable<KeyValuePair<int, DRCalcCase>> calcCases, out double minValuePre, out double minValuePerm, out double minValueVar, out double maxCheckValue)
        {
            // Stays null if no case passes the filters below or none has increments.
            DRCalcCase result = null;

            // NaN marks "nothing found yet"; the first accepted case replaces these values.
            maxCheckValue = double.NaN;
            minValuePre = double.NaN;
            minValuePerm = double.NaN;
            minValueVar = double.NaN;

            // Starting at positive infinity lets the first case with any factor win the first
            // comparison.
            double minFactor = double.PositiveInfinity;
            // Ranks which criterion produced a case's factor: -1 none, 0 Pre only, 1 Perm without
            // Var, 2 Var present.
            int typeControl = -1;

            // Read once and reused for every case's concrete check.
            var concreteObjects = ModelProvider.ModelDR2D.Member.Parts.OfType<Wall2D>();
            foreach (var iCase in calcCases)
            {
                // Only cases listed in drdResultCases and of combination type are scanned; the LC
                // variant below handles the other case types.
                if (!drdResultCases.Contains(iCase.Key) || iCase.Value.CalcCaseType != CalcCaseType.LoadCombination)
                {
                    continue;
                }

                // SLS combinations are excluded so only ULS combinations compete.
                if (iCase.Value.CalcCaseType == CalcCaseType.LoadCombination && iCase.Value.CombinationType == CombinationType.SLS)
                {
                    continue;
                }

                // Cases without a nonlinear result, or with zero increments, are skipped, so
                // NumberIncrement - 1 below is at least 0.
                var result2 = ModelProvider.ResultProvider.GetResult(iCase.Value) as IDRDResultNonLinear;

                if (result2 == null || result2.NumberIncrement <= 0)
                {
                    // If there is not any result type continue with next calc case
                    continue;
                }

                // The checks are evaluated at the last increment of the analysis.
                int resultIndex = result2.NumberIncrement - 1;

                // Increment -1 requests the last increment; the three outputs are NaN where a
                // criterion has no value.
                GetResultIncrements(result2, -1, out float lastIncrementPre, out float lastIncrementPerm, out float lastIncrementVar);

                double minIncrementPre = lastIncrementPre;
                double minIncrementPerm = lastIncrementPerm;
                double minIncrementVar = lastIncrementVar;

                // Example: Pre NaN, Perm 0.9, Var NaN gives 1; any non-NaN Var gives 2; all three
                // NaN leaves -1.
                int typeControlCaseTmp = -1;
                if (!double.IsNaN(minIncrementPre) || !double.IsNaN(minIncrementPerm) || !double.IsNaN(minIncrementVar))
                {
                    if (double.IsNaN(minIncrementPerm) && double.IsNaN(minIncrementVar))
                    {
                        typeControlCaseTmp = 0;
                    }
                    else if (double.IsNaN(minIncrementVar))
                    {
                        typeControlCaseTmp = 1;
                    }
                    else
                    {
                        typeControlCaseTmp = 2;
                    }
                }

                // First non-NaN of Pre, Perm, Var, else 0. Example: Pre NaN, Perm 0.9, Var 0.6
                // gives 0.9, since Perm comes before Var.
                double minFactorTmp = double.IsNaN(lastIncrementPre) ? double.IsNaN(lastIncrementPerm) ? double.IsNaN(lastIncrementVar) ? 0 : lastIncrementVar : lastIncrementPerm : lastIncrementPre;

                // Each of the four maxima is NaN when its helper returns null; the per-case check
                // is the largest of those that are numbers.
                MinMaxValue2D check2d = GetMaxCriteriaConrete(concreteObjects, result2, resultIndex, Element2DValue.CheckResult);
                double maxCheck2d = check2d?.Value ?? double.NaN;
                MinMaxValue1D check1d = GetMaxCriteriaReinforcement(ModelProvider.ModelDR2D.Member.AllReinforcements, result2, resultIndex, Element1DValue.CheckResult);
                double maxCheck1d = check1d?.Value ?? double.NaN;
                MinMaxValue1D checkRebarTendon = GetMaxCriteriaReinforcement(ModelProvider.ModelDR2D.Member.AllReinforcements, result2, resultIndex, Element1DValue.Anchorage);
                double maxCheckRebarTendon = checkRebarTendon?.Value ?? double.NaN;
                MinMaxTendonValue1D ckeckTendon = GetMaxCriteriaTendon(ModelProvider.ModelDR2D.Member.AllTendons, result2, resultIndex, Element1DValue.CheckResult);
                double maxCCheckTendon = ckeckTendon?.Value ?? double.NaN;
                // Remains NaN only when all four element groups give no value.
                double maxCheckInCaseTmp = double.NaN;
                if (!double.IsNaN(maxCheck2d))
                {
                    maxCheckInCaseTmp = double.IsNaN(maxCheckInCaseTmp) ? maxCheck2d : Math.Max(maxCheckInCaseTmp, maxCheck2d);
                }

                if (!double.IsNaN(maxCheck1d))
                {
                    maxCheckInCaseTmp = double.IsNaN(maxCheckInCaseTmp) ? maxCheck1d : Math.Max(maxCheckInCaseTmp, maxCheck1d);
                }

                if (!double.IsNaN(maxCheckRebarTendon))
                {
                    maxCheckInCaseTmp = double.IsNaN(maxCheckInCaseTmp) ? maxCheckRebarTendon : Math.Max(maxCheckInCaseTmp, maxCheckRebarTendon);
                }

                if (!double.IsNaN(maxCCheckTendon))
                {
                    maxCheckInCaseTmp = double.IsNaN(maxCheckInCaseTmp) ? maxCCheckTendon : Math.Max(maxCheckInCaseTmp, maxCCheckTendon);
                }

                // minFactor is the main factor, so if case minFactor is Less -> save it
                if (minFactorTmp.IsLesser(minFactor) || typeControl > typeControlCaseTmp)
                {
                    // Taken when the factor is lower than the stored one, or when the stored
                    // case's criterion rank is higher than this case's; the case replaces the
                    // current extreme with all its values.
                    typeControl = typeControlCaseTmp;
                    minFactor = minFactorTmp;
                    result = iCase.Value;
                    maxCheckValue = maxCheckInCaseTmp;
                    minValuePre = lastIncrementPre;
                    minValuePerm = lastIncrementPerm;
                    minValueVar = lastIncrementVar;
                }
                else
                {
                    // if minFactor is equal, save extreme only if maxCheckInCaseTmp is Highest
                    if (!double.IsNaN(maxCheckInCaseTmp))
                    {
                        // Otherwise the case still replaces the extreme when its check value is
                        // higher than the stored one or none is stored. Example: stored factor 0.8
                        // with check 0.5, new factor 0.9 with check 0.7, so the new case is taken
                        // along with its factor 0.9.
                        if (double.IsNaN(maxCheckValue) || maxCheckInCaseTmp.IsGreater(maxCheckValue))
                        {
                            typeControl = typeControlCaseTmp;
                            minFactor = minFactorTmp;
                            result = iCase.Value;
                            maxCheckValue = maxCheckInCaseTmp;
                            minValuePre = lastIncrementPre;
                            minValuePerm = lastIncrementPerm;
                            minValueVar = lastIncrementVar;
                        }
                    }
                }
            }
            // Null when no combination case had usable results.
            return result;
        }

        /// <summary>
        /// This function search LC with extreme values over all calc cases
        /// </summary>
        /// <param name="calcCases">Calc cases</param>
        /// <param name="minValuePre">Min value for pre criteria</param>
        /// <param name="minValuePerm">Min value for perm criteria</param>
        /// <param name="minValueVar">Min value for var criteria</param>
        /// <param name="maxCheckValue">Max check criteria (Check 'Calculated strains', 'Crack width', 'Stress limitation')</param>
        /// <returns>Calc case with extreme values</returns>
        private DRCalcCase GetExtremeULSCalcCaseLC(IEnumerable<KeyValuePair<int, DRCalcCase>> calcCases, out double minValuePre, out double minValuePerm, out double minValueVar, out double maxCheckValue)
        {
            DRCalcCase result = null;

            maxCheckValue = double.NaN;
            minValuePre = double.NaN;
            minValuePerm = double.NaN;
            minValueVar = double.NaN;
            // Plays the role of minFactor above, without the criterion ranking.
            double minValTotal = double.PositiveInfinity;

            var concreteObjects = ModelProvider.ModelDR2D.Member.Parts.OfType<Wall2D>();

            foreach (var iCase in calcCases)
            {
                // Opposite filter to the combination search: every listed case that is not a load
                // combination is scanned, whatever its other type.
                if (!drdResultCases.Contains(iCase.Key) || iCase.Value.CalcCaseType == CalcCaseType.LoadCombination)
                {
                    continue;
                }

                var result2 = ModelProvider.ResultProvider.GetResult(iCase.Value) as IDRDResultNonLinear;

                if (result2 == null || result2.NumberIncrement <= 0)
                {
                    continue;
                }

                int resultIndex = result2.NumberIncrement - 1;

                GetResultIncrements(result2, -1, out float lastIncrementPre, out float lastIncrementPerm, out float lastIncrementVar);

                // Same first-non-NaN rule as in the combination search: Pre, then Perm, then Var,
                // else 0.
                double minParamInCase = double.IsNaN(lastIncrementPre) ? double.IsNaN(lastIncrementPerm) ? double.IsNaN(lastIncrementVar) ? 0 : lastIncrementVar : lastIncrementPerm : lastIncrementPre;
                MinMaxValue2D check2d = GetMaxCriteriaConrete(concreteObjects, result2, resultIndex, Element2DValue.CheckResult);
                double maxCheck2d = check2d?.Value ?? double.NaN;
                MinMaxValue1D check1d = GetMaxCriteriaReinforcement(ModelProvider.ModelDR2D.Member.AllReinforcements, result2, resultIndex, Element1DValue.CheckResult);
                double maxCheck1d = check1d?.Value ?? double.NaN;
                MinMaxValue1D checkRebarTendon = GetMaxCriteriaReinforcement(ModelProvider.ModelDR2D.Member.AllReinforcements, result2, resultIndex, Element1DValue.Anchorage);
                double maxCheckRebarTendon = checkRebarTendon?.Value ?? double.NaN;
                MinMaxTendonValue1D ckeckTendon = GetMaxCriteriaTendon(ModelProvider.ModelDR2D.Member.AllTendons, result2, resultIndex, Element1DValue.CheckResult);
                double maxCCheckTendon = ckeckTendon?.Value ?? double.NaN;
                double maxCheckInCaseTmp = double.NaN;
                if (!double.IsNaN(maxCheck2d))
                {
                    maxCheckInCaseTmp = double.IsNaN(maxCheckInCaseTmp) ? maxCheck2d : Math.Max(maxCheckInCaseTmp, maxCheck2d);
                }

                if (!double.IsNaN(maxCheck1d))
                {
                    maxCheckInCaseTmp = double.IsNaN(maxCheckInCaseTmp) ? maxCheck1d : Math.Max(maxCheckInCaseTmp, maxCheck1d);
                }

                if (!double.IsNaN(maxCheckRebarTendon))
                {
                    maxCheckInCaseTmp = double.IsNaN(maxCheckInCaseTmp) ? maxCheckRebarTendon : Math.Max(maxCheckInCaseTmp, maxCheckRebarTendon);
                }

                if (!double.IsNaN(maxCCheckTendon))
                {
                    maxCheckInCaseTmp = double.IsNaN(maxCheckInCaseTmp) ? maxCCheckTendon : Math.Max(maxCheckInCaseTmp, maxCCheckTendon);
                }

                // Replacement rules match the combination search, except that there is no
                // criterion rank, so only the factor and then the check value decide.
                if (minParamInCase.IsLesser(minValTotal))
                {
                    minValTotal = minParamInCase;
                    result = iCase.Value;
                    maxCheckValue = maxCheckInCaseTmp;
                    minValuePre = lastIncrementPre;
                    minValuePerm = lastIncrementPerm;
                    minValueVar = lastIncrementVar;
                }
                else
                {
                    // Example: stored factor 0.7 with check NaN, new factor 0.9 with check 0.4 is
                    // taken, because a NaN stored check always loses.
                    if (!double.IsNaN(maxCheckInCaseTmp))
                    {
                        if (double.IsNaN(maxCheckValue) || maxCheckInCaseTmp.IsGreater(maxCheckValue))
                        {
                            minValTotal = minParamInCase;
                            result = iCase.Value;
                            maxCheckValue = maxCheckInCaseTmp;
                            minValuePre = lastIncrementPre;
                            minValuePerm = lastIncrementPerm;
                            minValueVar = lastIncrementVar;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Thin pass-throughs to DROveralResultPresenter; the defaults ask for the maximum of the
        /// given value at the given increment.
        /// </summary>
        private MinMaxValue2D GetMaxCriteriaConrete(IEnumerable<MemberPart2D> parts, IDRDResultNonLinear result, int increment, Element2DValue value = Element2DValue.CheckStrain, bool isMaximum = true)
        {
            return DROveralResultPresenter.GetMaxCriteriaConrete(parts, result, increment, value, isMaximum);
        }

        internal static MinMaxValue1D GetMaxCriteriaReinforcement(IEnumerable<IReinforcement2D> reinforcements, IDRDResultNonLinear result, int increment, Element1DValue value = Element1DValue.CheckResult, bool isMaximum = true)
        {
            return DROveralResultPresenter.GetMaxCriteriaReinforcement(reinforcements, result, increment, value, isMaximum);
        }

        internal static MinMaxTendonValue1D GetMaxCriteriaTendon(IEnumerable<ITendon2D> tendons, IDRDResultNonLinear result, int increment, Element1DValue value = Element1DValue.CheckResult, bool isMaximum = true)
        {
            return DROveralResultPresenter.GetMaxCriteriaTendon(tendons, result, increment, value, isMaximum);
        }

        private MinMaxValueNode GetMaxCriteriaNode(IEnumerable<MemberPart2D> parts, IDRDResultNonLinear result, int increment, NodeValue value, bool isMaximum)
        {
            return DROveralResultPresenter.GetMaxCriteriaNode(parts, result, increment, value, isMaximum);
        }

        /// <summary>
        /// SLS results get an index from short/long-term model comparison chosen by the table type;
        /// all other results, and Auxiliary tables whose SLS branch does not return, fall back to
        /// the arc-length or clamped index below.
        /// </summary>
        internal static int GetActualIncrementIndex(IDRDResultNonLinear result, int increment, ArcLengthIncremetType arcLengthIncremetType, SLSModelType setupModelType, TypeTable typeTable, SyneLin.DRDesign.Data.SolverCalculationMethod solverCalculationMethod)
        {
            if (result != null && result is DRDResultSLS)
            {
                switch (typeTable)
                {
                    case CheckSetupData.TypeTable.CrackWidth:
                    case CheckSetupData.TypeTable.StressLimitation:
                        // Crack width and stress limitation tables let GetSLSModelType derive the
                        // model type from the table and the setup choice.
                        return GetActualIncrementIndexSLS(result, increment, GetSLSModelType(typeTable, setupModelType));
                    case CheckSetupData.TypeTable.CheckDeflection:
                        // Deflection and summary tables always compare both models.
                        return GetActualIncrementIndexSLS(result, increment, SLSModelType.Extreme);
                    case CheckSetupData.TypeTable.Summary:
                        return GetActualIncrementIndexSLS(result, increment, SLSModelType.Extreme); // podle summary musi byt nejvsec
                    // Auxiliary tables use the model type that crack-width tables would use.
                    case CheckSetupData.TypeTable.Auxiliary:
                        // smim sem dat jen SLS
                        if (result is DRDResultSLS)
                        {
                            return GetActualIncrementIndexSLS(result, increment, GetSLSModelType(CheckSetupData.TypeTable.CrackWidth, setupModelType));
                        }

                        break;
                    default:
                        // Any other table type on an SLS result throws instead of guessing an
                        // index.
                        throw new NotImplementedException("GetResultIncrements");

                }
            }

            // Non-SLS results, and the Auxiliary case after its break, use the plain overload.
            return GetActualIncrementIndex(result, increment, arcLengthIncremetType);
        }

        internal void AA()
        {
        }

        /// <summary>
        /// Returns 0 for a null result; otherwise an index from the arc-length sub-cases or the
        /// requested increment clamped to the available range.
        /// </summary>
        internal static int GetActualIncrementIndex(IDRDResultNonLinear result, int increment, ArcLengthIncremetType arcLengthIncremetType)
        {
            if (result != null)
            {
                // Only non-SLS results solved by ArcLengthNoEigenValueOrder look up the index by
                // increment type and sub-case; the requested increment is ignored there.
                if (!(result is DRDResultSLS) && result.ModelDR2D.AnalysisSetup.SolverCalculationMethod == SyneLin.DRDesign.Data.SolverCalculationMethod.ArcLengthNoEigenValueOrder)
                {
                    // Peak and PeakVar choose the Friis increment, every other arc-length type the
                    // last one.
                    IncremetType incremetType = arcLengthIncremetType == ArcLengthIncremetType.Peak || arcLengthIncremetType == ArcLengthIncremetType.PeakVar ? IncremetType.Friis : IncremetType.Last;
                    SubCaseType subCaseType = SubCaseType.SMinimal;
                    // Combinations take the maximal sub-case whenever GetLastIncrementValue
                    // reports it; otherwise only Peak takes the maximal one, so PeakVar gets the
                    // minimal sub-case.
                    if (result.CalcCase.CalcCaseType == CalcCaseType.LoadCombination)
                    {
                        SubCaseType subCase;
                        // Called only for its out sub-case; its return value is discarded.
                        GetLastIncrementValue(result, SLSModelType.Extreme, out subCase); // kvuli tomu, jestli v idrda jsou stavy
                        if (subCase == SubCaseType.SMaximal)
                        {
                            subCaseType = SubCaseType.SMaximal;
                        }
                        else
                        {
                            subCaseType = (arcLengthIncremetType == ArcLengthIncremetType.Peak) ? SubCaseType.SMaximal : SubCaseType.SMinimal;
                        }
                    }
                    else
                    {
                        // Non-combination cases: Variable uses the minimal sub-case, every other
                        // type the maximal one.
                        subCaseType = result.CalcCase.CalcCaseType == CalcCaseType.Variable ? SubCaseType.SMinimal : SubCaseType.SMaximal;
                    }

                    return result.GetIncrementIndex(incremetType, subCaseType);
                }
                else
                {
                    // Example with NumberIncrement 10: increment 4 gives 4, while -1 or 12 give 9;
                    // with no increments the result is -1.
                    if (increment >= 0 && increment < result.NumberIncrement)
                    {
                        return increment;
                    }

                    return result.NumberIncrement - 1;
                }
            }

            // A null result yields index 0.
            return 0;
        }

        /// <summary>
        /// NaN never compares equal to itself, so two NaN values are treated as equal here to let
        /// missing values match.
        /// </summary>
        private static bool IsEqualIncrement(float value1, float value2, float tolerance)
        {
            if (float.IsNaN(value1) && float.IsNaN(value2))
            {
                return true;
            }

            return value1.IsEqual(value2, tolerance);
        }

        /// <summary>
        /// Returns incrementIndex for SLS shortTerm, longTerm model types
        /// </summary>
        internal static int GetActualIncrementIndexSLS(IDRDResultNonLinear result, int increment, SLSModelType modelType)
        {
            // Non-SLS or null results return 0 at the end.
            DRDResultSLS resultSLS = result as DRDResultSLS;
            if (resultSLS != null)
            {
                // Saved so the Extreme path can restore it when both models agree at the chosen
                // index.
                var prevModel = resultSLS.ActiveModel.Model;

                int shortTermIncrementIndex = -1;

                float crackWidth = 0;
                float crackingDist = 0;
                float epsCalc = 0;
                // Extreme and LongShort read the short-term model; the index is clamped like the
                // plain overload, e.g. -1 with 10 increments gives 9.
                if (modelType == SLSModelType.Extreme || modelType == SLSModelType.LongShort)
                {
                    resultSLS.SetActiveModel(DRDResultModelSLS.ModelType.ShortTerm);

                    shortTermIncrementIndex = (increment < 0 || increment >= result.NumberIncrement) ? result.NumberIncrement - 1 : increment;

                    // if I need only LongShort - return directly
                    if (modelType == SLSModelType.LongShort)
                    {
                        // LongShort returns early and leaves the short-term model active.
                        return shortTermIncrementIndex;
                    }
                    GetResultIncrements(result, shortTermIncrementIndex, out crackWidth, out crackingDist, out epsCalc);
                }

                int longTermIncrementIndex = -1;

                float crackWidthLT = 0;
                float crackingDistLT = 0;
                float epsCalcLT = 0;
                // Extreme and ShortShort read the long-term model at the same clamped index.
                if (modelType == SLSModelType.Extreme || modelType == SLSModelType.ShortShort)
                {
                    resultSLS.SetActiveModel(DRDResultModelSLS.ModelType.LongTerm);

                    longTermIncrementIndex = (increment < 0 || increment >= result.NumberIncrement) ? result.NumberIncrement - 1 : increment;

                    // if I need only ShortShort - return directly
                    if (modelType == SLSModelType.ShortShort)
                    {
                        // ShortShort returns early and leaves the long-term model active.
                        return longTermIncrementIndex;
                    }

                    GetResultIncrements(result, longTermIncrementIndex, out crackWidthLT, out crackingDistLT, out epsCalcLT);
                }

                // With Extreme both indices come from the same clamp, so a mismatch here comes
                // from the three values differing. Any other model type keeps both indices at -1
                // and all values at 0, so it goes to the else branch and returns -1.
                if (shortTermIncrementIndex != longTermIncrementIndex || !IsEqualIncrement(crackWidth, crackWidthLT, 0.000001f) || !IsEqualIncrement(crackingDist, crackingDistLT, 0.000001f) || !IsEqualIncrement(epsCalc, epsCalcLT, 0.000001f))
                {
                    // Load increment and check if analysis result is same 
                    int tmpIncrement = Math.Min(shortTermIncrementIndex, longTermIncrementIndex);
                    // Walks back from the current index, re-reading both models at each step, and
                    // returns the first increment where all three values agree. Example: both at 9
                    // and differing at 9, 8 and 7, but equal at 6, gives 6.
                    for (; tmpIncrement > 0; tmpIncrement--)
                    {
                        resultSLS.SetActiveModel(DRDResultModelSLS.ModelType.ShortTerm);
                        shortTermIncrementIndex = tmpIncrement >= result.NumberIncrement ? result.NumberIncrement - 1 : tmpIncrement;
                        GetResultIncrements(result, shortTermIncrementIndex, out crackWidth, out crackingDist, out epsCalc);

                        resultSLS.SetActiveModel(DRDResultModelSLS.ModelType.LongTerm);
                        longTermIncrementIndex = tmpIncrement >= result.NumberIncrement ? result.NumberIncrement - 1 : tmpIncrement;
                        GetResultIncrements(result, longTermIncrementIndex, out crackWidthLT, out crackingDistLT, out epsCalcLT);

                        // Each comparison uses tolerance 0.000001 and treats NaN pairs as equal.
                        if (IsEqualIncrement(crackWidth, crackWidthLT, 0.000001f) && IsEqualIncrement(crackingDist, crackingDistLT, 0.000001f) && IsEqualIncrement(epsCalc, epsCalcLT, 0.000001f))
                        {
                            return tmpIncrement;
                        }
                    }

                    // Reached only when no increment above 0 matched, so this returns 0; the
                    // long-term model is left active.
                    return tmpIncrement;
                }
                else
                {
                    // Only Extreme restores the saved model; the loop path above never does.
                    if (modelType == SLSModelType.Extreme)
                    {
                        resultSLS.SetActiveModel(prevModel);
                    }

                    // Both indices are equal here, so returning the short-term one is the same as
                    // returning the long-term one.
                    return shortTermIncrementIndex;
                }
            }

            // Returned for results that are not SLS results.
            return 0;
        }
        /// <summary>
        /// Builds one summary row: a calculated row holds clamped ratios, the limit 1, the calc
        /// case and short and long messages, while a row that is not calculated has only its name
        /// and empty texts; drdResult is read only in the calculated branch.
        /// </summary>
        private SummaryCheckResData GetSummaryCheckResData(IDRDResultNonLinear drdResult, double checkValue, double checkValueSigma, double checkValueEps, double incrementValue, string checkName, string itemName, bool isCalculated,
                                                                bool checkMessageSigma = true, string lim1 = "εc/εc,lim:", string lim2 = "σc/σc,lim:")
        {
            SummaryCheckResData summaryCRD = new SummaryCheckResData();
            summaryCRD.Name = checkName;
            // A negative check value, beyond the 1e-6 tolerance, counts as not calculated even
            // when isCalculated is true.
            if (isCalculated && checkValue.IsGreaterOrEqual(0, 1e-6))
            {
                // Ratios are capped at 10 for display, e.g. 13.2 becomes 10; checkValueEps is
                // stored uncapped.
                checkValue = Math.Min(checkValue, 10);
                checkValueSigma = Math.Min(checkValueSigma, 10);

                summaryCRD.CheckValue = checkValue;
                summaryCRD.CheckValueSigma = checkValueSigma;
                summaryCRD.CheckValueEps = checkValueEps;
                summaryCRD.LimitCheckValue = 1;
                summaryCRD.IsCalculated = true;
                // Flags a case whose last increment stayed below full load, judged with the
                // notAppliedIncrementCheck tolerance; a NaN increment never sets the flag.
                summaryCRD.NotAppliedAllLoad = !double.IsNaN(incrementValue) && incrementValue.IsLesser(1, notAppliedIncrementCheck);
                summaryCRD.CalcCaseId = drdResult.CalcCase.Id;
                summaryCRD.CalcCaseName = drdResult.CalcCase.Name;
                summaryCRD.Increment = incrementValue;
                summaryCRD.ItemName = itemName;

                StraightConverter checkValueConveter = new CheckValueConverter();
                // The short message shows the stress ratio, or the main ratio when
                // checkMessageSigma is false, followed by the converter's "signOnly" text for the
                // limit 1.
                summaryCRD.CheckMessage = string.Format("{0}{1}", checkMessageSigma ? checkValueConveter.Convert(checkValueSigma, typeof(string), "default", null) : checkValueConveter.Convert(checkValue, typeof(string), "default", null), checkValueConveter.Convert(1d, typeof(string), "signOnly", null));
                // With lim1 the long message lists the main ratio under lim1 and the stress ratio
                // under lim2; an empty or null lim1 leaves only the lim2 part.
                if (!string.IsNullOrEmpty(lim1))
                {
                    summaryCRD.LongCheckMessage = string.Format(lim1 + " {0}{1}, " + lim2 + " {2}{3}", checkValueConveter.Convert(checkValue, typeof(string), "default", null), checkValueConveter.Convert(1d, typeof(string), "signOnly", null), checkValueConveter.Convert(checkValueSigma, typeof(string), "default", null), checkValueConveter.Convert(1d, typeof(string), "signOnly", null));
                }
                else
                {
                    summaryCRD.LongCheckMessage = string.Format(lim2 + " {0}{1}", checkValueConveter.Convert(checkValueSigma, typeof(string), "default", null), checkValueConveter.Convert(1d, typeof(string), "signOnly", null));
                }
            }
            else
            {
                // Every other field keeps its default value from the constructor.
                summaryCRD.IsCalculated = false;
                summaryCRD.CheckMessage = string.Empty;
                summaryCRD.CalcCaseName = string.Empty;
            }

            return summaryCRD;
        }
    }
}
