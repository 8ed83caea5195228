/*
 * Holds the results of a nonlinear analysis for one calc case and answers queries about its load
 * increments. The increment count and the list of increment coefficients are filled lazily: each
 * reader calls LoadBlockResults while the count is still zero and results exist for the selected
 * direction, so callers need not load anything first. Index and coefficient queries then scan that
 * list for subcase types and for failure, peak and load-combination markers. The solver method
 * decides how a peak-load index is picked. CalculateAllExtremes reads wall and reinforcement
 * results at the final increment and checks for cancellation after each read.
 */
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Nonconformity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SyneLin.DRDesignCalculator.Result
{
    /// <summary>
    /// Class contains result of non linear analysis.
    /// </summary>
    public partial class DRDResultNonLinear : DRDResult, IDRDResultNonLinear
    {
        /// <summary>
        /// Calculated case.
        /// </summary>
        private DRCalcCase calcCase;

        /// <summary>
        /// Number of increments in analysis.
        /// </summary>
        private int incrementCount;

        /// <summary>
        /// List of failure and peak load increments.
        /// </summary>
        private IList<IncrementCoefficient> incrementCoefficients;

        private IncrementCache diagramCache;

        private LazyValueCache lazyValueCache;

        /// <summary>
        /// Three nested integer keys map to a pair of doubles; the outer dictionary is created
        /// empty in the constructor, so it is never null.
        /// </summary>
        private IDictionary<int, IDictionary<int, IDictionary<int, Tuple<double, double>>>> bondLimitCache;

        /// <summary>
        /// Calculative methode.
        /// </summary>
        private SolverCalculationMethod solverMethod;

        /// <summary>
        /// Result map for class.
        /// </summary>
        private DRDResultMap resultMap;

        /// <summary>
        /// Setting result map.
        /// </summary>
        public DRDResultMap ResultMap {
            get => resultMap;
            set => resultMap = value; }

        /// <summary>
        /// Constructor for class.
        /// </summary>
        public DRDResultNonLinear(DRDResultProvider resultProvider, DRCalcCase calcCase, AnalysisModel.IAnalysisModel analysisModel, DRModel2DNonConformities nonconformities, SolverCalculationMethod solverCalculationMethod) : base(resultProvider, analysisModel, nonconformities) {
            solverMethod = solverCalculationMethod;
            this.calcCase = calcCase;
            // The coefficient list and bond dictionary start empty and diagramCache starts null,
            // while incrementCount keeps its default of zero, which is what makes the first reader
            // trigger the lazy load.
            incrementCoefficients = new List<IncrementCoefficient>();
            diagramCache = null;
            bondLimitCache = new Dictionary<int, IDictionary<int, IDictionary<int, Tuple<double, double>>>>();
        }

        public DRCalcCase CalcCase {
            get {
                return calcCase;
            }
        }

        /// <summary>
        /// Number of increments in analysis.
        /// </summary>
        public int NumberIncrement {
            get {
                // The load runs only while the count is zero and result entries exist; if it
                // leaves the count at zero, the check repeats on every access.
                if (incrementCount == 0 && Results2DDir(SelectedDir).Any()) {
                    LoadBlockResults();
                }

                return incrementCount;
            }
        }

        /// <summary>
        /// Coefficients of sub case increments.
        /// </summary>
        public IEnumerable<float> IncrementCoeffs {
            get {
                if (incrementCount == 0 && Results2DDir(SelectedDir).Any()) {
                    LoadBlockResults();
                }

                // Select is deferred, so the sequence reflects the list's contents when it is
                // enumerated, not when the property is read.
                return incrementCoefficients.Select(x => x.IncrementCoeff);
            }
        }

        /// <summary>
        /// List of increment coefficients and sub case load types.
        /// </summary>
        public IEnumerable<IncrementCoefficient> IncrementCoefficients {
            get {
                if (incrementCount == 0 && Results2DDir(SelectedDir).Any()) {
                    LoadBlockResults();
                }

                return incrementCoefficients;
            }
        }

        public override string GetResultDir() {
            return Calculator.GetResultDirectory(Calculator.ResultsDirectory, CalcCase, "");
        }

        /// <summary>
        /// Calculates extreme values
        /// </summary>
        public virtual void CalculateAllExtremes(IEnumerable<object> data, CancellationTokenSource cancelToken) {
            // Reading through NumberIncrement forces the lazy load; every query below targets
            // index count minus one, the last increment, so with zero increments that index is -1.
            int incrementCount = NumberIncrement;
            // Only Wall2D elements are kept, and those the model marks as stress-strain
            // reinforcement are left out.
            IEnumerable<Wall2D> walls = Calculator.DRModel2D.GetAllWalls().OfType<Wall2D>().Where(x => !Calculator.DRModel2D.IsStressStrainReinforcement(x));
            var wallPrincipalStrainExtremes = GetResult2D(Element2DValue.EpsilonPrincipal, Element2DValueType.InItegrationPoints, walls, incrementCount - 1);
            // Cancellation is checked between queries and throws OperationCanceledException, so a
            // cancel takes effect only after the running query returns.
            cancelToken.Token.ThrowIfCancellationRequested();
            var wallPrincipalStressExtremes = GetResult2D(Element2DValue.SigmaPrincipal, Element2DValueType.InItegrationPoints, walls, incrementCount - 1);
            cancelToken.Token.ThrowIfCancellationRequested();
            var wallCompressiveStressExtremes = GetResult2D(Element2DValue.SigmaXx, Element2DValueType.InItegrationPoints, walls, incrementCount - 1);
            cancelToken.Token.ThrowIfCancellationRequested();

            IEnumerable<IReinforcement2D> reinforcements =
                Calculator.DRModel2D.GetAllReinforcements();
            // Unlike the walls, reinforcements are queried without any filtering.
            var forceMembersAxialStress = GetResult1D(Element1DValue.NormalByY, reinforcements, incrementCount - 1);
            cancelToken.Token.ThrowIfCancellationRequested();
            var forceMembersAxialStrain = GetResult1D(Element1DValue.Normal, reinforcements, incrementCount - 1);
            cancelToken.Token.ThrowIfCancellationRequested();
            var forceMembersShearStress = GetResult1D(Element1DValue.ShearSByZ, reinforcements, incrementCount - 1);
            cancelToken.Token.ThrowIfCancellationRequested();
            var forceMembersShearStrain = GetResult1D(Element1DValue.ShearZ, reinforcements, incrementCount - 1);
            cancelToken.Token.ThrowIfCancellationRequested();
            var forceMembersBendStress = GetResult1D(Element1DValue.MomentXEffective, reinforcements, incrementCount - 1);
            cancelToken.Token.ThrowIfCancellationRequested();
            var forceMembersBendCurvature = GetResult1D(Element1DValue.MomentXEffectivePerL, reinforcements, incrementCount - 1);
            cancelToken.Token.ThrowIfCancellationRequested();
            var forceMembersTrussStress = GetResult1D(Element1DValue.NormalCSys, reinforcements, incrementCount - 1);
            cancelToken.Token.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Calculates increment coefficients for given sub case type
        /// </summary>
        /// <param name="subCase">sub case type</param>
        public IEnumerable<float> SubCaseIncrementCoeffs(SubCaseType subCase) {
            if (incrementCount == 0 && Results2DDir(SelectedDir).Any()) {
                LoadBlockResults();
            }

            // Where keeps list order, so coefficients come out in increment order.
            return incrementCoefficients.Where(x => x.SubCaseType == subCase).Select(x => x.IncrementCoeff);
        }

        /// <summary>
        /// Calculates increment indexes for given sub case type
        /// </summary>
        /// <param name="subCase">sub case type</param>
        public IEnumerable<int> SubCaseIncrementInxs(SubCaseType subCase) {
            if (incrementCount == 0 && Results2DDir(SelectedDir).Any()) {
                LoadBlockResults();
            }

            // IndexOf gives the position in the full list, not in the filtered sequence, so the
            // results can be passed to GetIncrementCoeff; it reports the first entry equal to x,
            // and the query is deferred until enumerated.
            return incrementCoefficients.Where(x => x.SubCaseType == subCase).Select(x => incrementCoefficients.IndexOf(x));
        }

        /// <summary>
        /// Returns increment index 
        /// </summary>
        public int GetIncrementIndex(IncremetType incrementType, SubCaseType subCase) {

            // The sequence is deferred, so Any and Last each re-run the filter and its IndexOf
            // scans.
            IEnumerable<int> increments = SubCaseIncrementInxs(subCase);
            // Failure resolves to the last increment belonging to the subcase, or -1 when it has
            // none.
            if (incrementType == IncremetType.Failure) {
                if (increments.Any()) {
                    return increments.Last();
                }
                return -1;
            }
            else if (incrementType == IncremetType.PeakLoad) {
                // With PLF the peak-load index is found the same way as the failure index.
                if (solverMethod == SolverCalculationMethod.PLF) {
                    if (increments.Any()) {
                        return increments.Last();
                    }
                    return -1;
                }
                else if (solverMethod == SolverCalculationMethod.LU) {
                    // The subcase only gates this branch; the maximum is searched over the
                    // coefficients of all increments, whatever their subcase.
                    if (increments.Any()) {
                        int maximumIndex = -1;
                        List<float> toArray = IncrementCoeffs.ToList();
                        for (int i = 0; i < toArray.Count; i++) {
                            if (maximumIndex > -1) {
                                // The strict comparison keeps the first of equal maxima: for
                                // coefficients 0.2, 0.5, 0.5, 0.3 the result is 1.
                                if (toArray[i] > toArray[maximumIndex]) {
                                    maximumIndex = i;
                                }
                            }
                            else {
                                maximumIndex = i;
                            }
                        }
                        return maximumIndex;
                    }
                    return -1;
                }
            }
            // Any other increment type or solver method falls through to -1.
            return -1;
        }

        /// <summary>
        /// Returns sub case type for load duplet
        /// </summary>
        /// <param name="increment">Integer increment</param>
        /// <returns>Sub case type</returns>
        public SubCaseType GetSubCaseTypeByIncrement(int increment) {
            if (incrementCount == 0 && Results2DDir(SelectedDir).Any()) {
                LoadBlockResults();
            }

            // The bound is checked against incrementCount, not the list's Count.
            if (incrementCount > 0 && increment >= 0 && increment < incrementCount) {
                return incrementCoefficients.ElementAt(increment).SubCaseType;
            }
            // An empty result set or an out-of-range increment yields ConstantLoad.
            return SubCaseType.ConstantLoad;
        }

        /// <summary>
        /// Calculates an increment coefficient with given increment and sub case type according to its parameter settings
        /// </summary>
        public float GetIncrementCoeff(int increment, SubCaseType subCaseType) {
            if (incrementCount == 0 && Results2DDir(SelectedDir).Any()) {
                LoadBlockResults();
            }

            // Returning here also means LastOrDefault below never yields null.
            if (incrementCoefficients.Count == 0) {
                return 0.0f;
            }

            // int.MaxValue marks an absent marker; the test marker index greater than increment is
            // then true for any increment, so such a query takes the zero branch.
            int firstFailureIndex = int.MaxValue;
            IncrementCoefficient firstFailure =
                incrementCoefficients.FirstOrDefault(x => x.IncrementIsFailure == true);
            if (firstFailure != null) {
                firstFailureIndex = incrementCoefficients.IndexOf(firstFailure);
            }

            int peakLoadIndex = int.MaxValue;
            IncrementCoefficient peakOfCurve = incrementCoefficients.FirstOrDefault(x => x.IncrementIsPeak);
            if (peakOfCurve != null) {
                peakLoadIndex = incrementCoefficients.IndexOf(peakOfCurve);
            }

            int lastSubCaseOfLoadCombination = int.MaxValue;
            IncrementCoefficient lastSubCase = incrementCoefficients.FirstOrDefault(x => x.LastSubCaseOfLoadCombination);
            if (lastSubCase != null) {
                lastSubCaseOfLoadCombination = incrementCoefficients.IndexOf(lastSubCase);
            }

            // Example with five entries where the first failure flag sits at index 3: increment 2
            // gives 0, 3 gives entry 3's coefficient, 7 gives the largest failure-flagged
            // coefficient.
            if (subCaseType == SubCaseType.LoadCombination) {
                if (firstFailureIndex == int.MaxValue || firstFailureIndex > increment) {
                    // A found marker index is at least zero, so any negative increment lands in
                    // this branch; it returns the last entry's coefficient if some entry has
                    // Failure set, a property separate from IncrementIsFailure.
                    if (increment < 0) {
                        if (incrementCoefficients.Any(x => x.Failure == true)) {
                            return incrementCoefficients.LastOrDefault().IncrementCoeff;
                        }
                    }
                    return 0.0f;
                }
                else if (increment >= 0 && increment < incrementCoefficients.Count) {
                    return incrementCoefficients.ElementAt(increment).IncrementCoeff;
                }
                // Reached only when increment is at or past the count; the failure-flagged set
                // holds at least the first failure entry, so Max does not throw.
                return incrementCoefficients.Where(x => x.IncrementIsFailure == true).Max(x => x.IncrementCoeff);
            }
            else if (subCaseType == SubCaseType.ConstantLoad) {
                // ConstantLoad is gated on the first load-combination marker, while a negative
                // increment here checks the peak flag instead.
                if (lastSubCaseOfLoadCombination == int.MaxValue || lastSubCaseOfLoadCombination > increment) {
                    if (increment < 0) {
                        if (incrementCoefficients.Any(x => x.IncrementIsPeak == true)) {
                            return incrementCoefficients.LastOrDefault().IncrementCoeff;
                        }
                    }
                    return 0.0f;
                }
                else if (increment >= 0 && increment < incrementCoefficients.Count) {
                    return incrementCoefficients.ElementAt(increment).IncrementCoeff;
                }
                // As above, this is reached only for an increment at or past the count. No increment
                // may be flagged as peak here because this branch is gated on the load-combination
                // marker, not on the peak marker, so an empty set yields 0.
                return incrementCoefficients.Where(x => x.IncrementIsPeak == true).Select(x => x.IncrementCoeff).DefaultIfEmpty(0.0f).Max();
            }
            else if (subCaseType == SubCaseType.MonotonicLoad) {
                // MonotonicLoad is gated on the first peak marker, and a negative increment checks
                // the load-combination flag.
                if (peakLoadIndex == int.MaxValue || peakLoadIndex > increment) {
                    if (increment < 0) {
                        if (incrementCoefficients.Any(x => x.LastSubCaseOfLoadCombination == true)) {
                            return incrementCoefficients.LastOrDefault().IncrementCoeff;
                        }
                    }
                    return 0.0f;
                }
                else if (increment >= 0 && increment < incrementCoefficients.Count) {
                    return incrementCoefficients.ElementAt(increment).IncrementCoeff;
                }
                else {
                    // A peak marker exists on this path but a failure flag may not, and Max on an
                    // empty sequence would throw InvalidOperationException, hence the guard.
                    if (incrementCoefficients.Any(x => x.IncrementIsFailure == true)) {
                        return incrementCoefficients.Where(x => x.IncrementIsFailure == true).Max(x => x.IncrementCoeff);
                    }
                    return 0.0f;
                }
            }

            // Any subcase type other than the three handled above is rejected.
            throw new ArgumentException(ExceptionDesc.SubCaseTypeUnknow);
        }
    }
}
