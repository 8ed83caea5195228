/*
 * Caches analysis results for one model provider, loading each kind from file on first request and
 * handing back the same object until it is disposed or the cache is resynchronised. Nonlinear
 * results sit in a dictionary keyed by the calculation case's hash code; the linear, topology,
 * area and topology-nonlinear results each occupy one field. The provider is reached through a
 * weak reference, so every loading path needs it still alive: ModelProvider returns null
 * otherwise, and dereferencing it then throws. SyncResults matches the dictionary against the
 * model's current calculation cases, and Dispose runs DisposeAllResult once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using AnalysisModel.WriterReader;
using CI.Geometry2D;
using CI.Math;
using SyneLin.DRDesign;
using SyneLin.DRDesign.SyneLinResults;
using SyneLin.DRDesign.Nonconformity;
using PrideZa.Diagnostics;
using SyneLin.DRDesignCalculator.FemCalculation;
using SyneLin.DRDesignCalculator.Loads;
using SyneLin.DRDesignCalculator.Stage;
using SyneLin.DRDesignCalculator.TopologyOptimization;
using Singletons;

// ReSharper disable once CheckNamespace
namespace SyneLin.DRDesignCalculator.Result
{
    /// <summary>
    /// Provider of results.
    /// </summary>
    public class DRDResultProvider : IDisposable
    {
        #region Fields

        /// <summary>
        /// Controller containing result.
        /// </summary>
        private readonly WeakReference<DRDModelProvider> controller;

        /// <summary>
        /// Dictionary of nonlinear analysis results. Key=DRCalcCase HashCode, Value=Result.
        /// </summary>
        private readonly IDictionary<int, IDRDResultNonLinear> resultDictionaryNonLinear;

        /// <summary>
        /// Linear analysis results.
        /// </summary>
        private DRDResultLinear resultLinear;

        /// <summary>
        /// Topology optimization results.
        /// </summary>
        private DRDResultTopologyOptimization resultTopologyOptimization;

        /// <summary>
        /// Area optimization results.
        /// </summary>
        private DRDResultAreaOptimization resultAreaOptimization;

        /// <summary>
        /// Topology nonlinear optimization results.
        /// </summary>
        private DRDResultTopoNonlinearOptimization resultTopoNonlinearOptimization;

        /// <summary>
        /// IDisposable implemented.
        /// </summary>
        private bool disposedValue;
        #endregion

        #region Properties

        /// <summary>
        /// Gets model provider.
        /// </summary>
        public DRDModelProvider ModelProvider
        {
            get
            {
                // TryGetTarget fails once the provider has been garbage collected, and callers
                // then receive null instead of an exception.
                if (this.controller.TryGetTarget(out var modelProvider))
                {
                    return modelProvider;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets results.
        /// </summary>
        public IEnumerable<IDRDResultNonLinear> Results => this.resultDictionaryNonLinear.Values;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DRDResultProvider"/> class.
        /// </summary>
        /// <param name="controller">Controller containing result.</param>
        public DRDResultProvider(DRDModelProvider controller)
        {
            // Only a weak reference is kept, so this object does not keep the provider from being
            // collected.
            this.controller = new WeakReference<DRDModelProvider>(controller);

            this.resultDictionaryNonLinear = new Dictionary<int, IDRDResultNonLinear>();
            this.resultLinear = null;
            this.resultTopologyOptimization = null;
            this.resultAreaOptimization = null;
            this.resultTopoNonlinearOptimization = null;
        }
        #endregion

        #region Get results

        #region Load cases

        /// <summary>
        /// Gets a result of analysis for specified calculation case.
        /// </summary>
        /// <param name="calcCase">Calculation case.</param>
        /// <returns>Result.</returns>
        public IDRDResultNonLinear GetResult(DRCalcCase calcCase)
        {
            if (calcCase == null)
            {
                return null;
            }

            // Cases are matched only by GetHashCode, so any case whose hash equals a cached key
            // returns that cached result without reading anything from disk.
            if (this.resultDictionaryNonLinear.TryGetValue(calcCase.GetHashCode(), out var resultRes))
            {
                return resultRes;
            }

            // The entry supplies the current analysis model and nonconformities, and for nonlinear
            // combinations the criterion entries looped over below.
            var calcEntry = this.ModelProvider.GetCalcEntry(calcCase);

            // A nonlinear combination loads its stored result and attaches one SLS model per
            // criterion; any other case type builds a DRDResultNonLinear directly from the entry's
            // model.
            if (calcCase.CombinationType == CombinationType.NonlinearCombination)
            {
                // The loaded object is used as a DRDResultSLS inside the loop, where each
                // criterion model is added to it.
                resultRes = Result.DRDResultNonLinear.LoadBinFile(this.ModelProvider.GetModelProvider(), calcCase);

                foreach (var criterion in calcEntry.Entries)
                {
                    // The model type is parsed from the criterion's name, and the criterion's own
                    // 2D area and utilization are passed with it.
                    var applyCriterion = new DRDResultModelSLS(
                       this.ModelProvider.GetModelProvider(),
                       calcCase,
                       SlsModelCollection.ParseModelType(criterion.Name),
                       criterion?.Area2D,
                       criterion?.Utilization);

                    // Each criterion result is loaded, added to the combination and given its area
                    // map, and only then written back, so the saved file holds the loaded data
                    // together with the map.
                    applyCriterion.LoadResult();
                    (resultRes as DRDResultSLS).AddModel(applyCriterion);

                    // The map relates the criterion's 2D area to the whole 2D model with a
                    // tolerance of 1e-5.
                    var resultAreaMap = new DRDResultMap(criterion.Area2D, this.ModelProvider.Model2D, 1e-5);
                    applyCriterion.SetResultAreaMap(resultAreaMap);

                    // Each criterion is saved to its own ResultPath rather than to the case's
                    // result path.
                    ResultBinaryAccess.SaveResult(applyCriterion.ResultPath, applyCriterion, calcCase);
                }
            }
            else
            {
                // The node count setting from the analysis settings is passed along with the
                // entry's model and nonconformities.
                resultRes = new DRDResultNonLinear(
                    this.ModelProvider.GetModelProvider(),
                    calcCase,
                    calcEntry?.CurrentAnalysisModel,
                    calcEntry?.CurrentNonconformities,
                    this.ModelProvider.AnalysisSettings.NoNodes);

                (resultRes as DRDResult).LoadResult();

                (resultRes as DRDResultNonLinear).SetResultAreaMap(new DRDResultMap(calcEntry?.CurrentAnalysisModel, this.ModelProvider.Model2D, precision: 1e-5));

                // The result is saved to the provider's path for this case after loading and
                // mapping, matching the order used for criteria.
                ResultBinaryAccess.SaveResult(this.ModelProvider.GetResultPath(calcCase), resultRes, calcCase);
            }

            // The indexer overwrites any existing entry under the same key.
            this.resultDictionaryNonLinear[calcCase.GetHashCode()] = resultRes;
            return resultRes;
        }
        #endregion

        #region Linear analysis
        /// <summary>
        /// Gets a result of a linear analysis.
        /// </summary>
        /// <returns>Linear results.</returns>
        public DRDResultLinear GetResultLinear()
        {
            // Loaded once and cached; the Dispose methods null the field, which makes the next
            // call read the file again.
            if (this.resultLinear != null)
            {
                return this.resultLinear;
            }

            var model = this.ModelProvider.Model;
            var nonconformity = this.ModelProvider.Nonconformity;

            // The linear result reads the provider's main model and nonconformity, not the
            // topology or area variants used by the other getters.
            this.resultLinear = ResultLinearReaderWriter.LoadBinFile(this.ModelProvider.GetModelProvider(), model, nonconformity);
            this.resultLinear.LoadResult();
            return this.resultLinear;
        }

        #endregion

        #region TopologyOptimization

        /// <summary>
        /// Gets result topology optimization.
        /// </summary>
        /// <returns>Results.</returns>
        public DRDResultTopologyOptimization GetResultTopologyOptimization()
        {
            if (this.resultTopologyOptimization != null)
            {
                return this.resultTopologyOptimization;
            }

            var model = this.ModelProvider.TopologyModel;
            var nonconformity = this.ModelProvider.TopologyNonconformity;

            this.resultTopologyOptimization = TopologyOptimizationResultReaderWriter.LoadBinFile(this.ModelProvider.GetModelProvider(), model, nonconformity);
            this.resultTopologyOptimization.LoadResult();
            return this.resultTopologyOptimization;
        }
        #endregion

        #region AreaOptimization

        /// <summary>
        /// Gets resultAreaOptimization.
        /// </summary>
        /// <returns>Results.</returns>
        public DRDResultAreaOptimization GetResultAreaOptimization()
        {
            if (this.resultAreaOptimization != null)
            {
                return this.resultAreaOptimization;
            }

            var model = this.ModelProvider.AreaModel;
            var nonconformity = this.ModelProvider.AreaNonconformity;
            this.resultAreaOptimization = AreaOptimizationResultReaderWriter.LoadBinFile(this.ModelProvider.GetModelProvider(), model, nonconformity);
            this.resultAreaOptimization.LoadResult();
            // The area result is also handed to the provider's AreaNonconformity; this happens
            // only on first load, because cached returns skip it.
            this.ModelProvider.AreaNonconformity.AreaOptimizationResult = this.resultAreaOptimization;
            return this.resultAreaOptimization;
        }

        #endregion

        #region TopologyNonlinearOptimization
        /// <summary>
        /// Gets result topology nonlinear optimization.
        /// </summary>
        /// <returns>Results.</returns>
        public DRDResultTopoNonlinearOptimization GetResultTopoNonlinearOptimization()
        {
            if (this.resultTopoNonlinearOptimization != null)
            {
                return this.resultTopoNonlinearOptimization;
            }

            var model = this.ModelProvider.TopoNonlinearModel;
            var nonconformity = this.ModelProvider.NonlinearNonconformity;

            this.resultTopoNonlinearOptimization = TopoNonlinearOptimizationResultReaderWriter.LoadBinFile(this.ModelProvider.GetModelProvider(), model, nonconformity);
            this.resultTopoNonlinearOptimization.LoadResult();
            return this.resultTopoNonlinearOptimization;
        }

        #endregion

        /// <summary>
        /// Close all.
        /// </summary>
        public void CloseAllResult()
        {
            // Every cached nonlinear result is closed and the dictionary emptied, but the four
            // single results are only closed and stay in their fields, so their getters keep
            // returning them afterwards.
            foreach (var item in this.resultDictionaryNonLinear)
            {
                item.Value.CloseResult();
            }

            this.resultDictionaryNonLinear.Clear();
            this.resultLinear?.CloseResult();
            this.resultTopologyOptimization?.CloseResult();
            this.resultAreaOptimization?.CloseResult();
            this.resultTopoNonlinearOptimization?.CloseResult();
        }

        #endregion

        #region Dispose all

        /// <summary>
        /// Dispose all.
        /// </summary>
        public void DisposeAllResult()
        {
            // Disposes every result kind; each cached field and the nonlinear dictionary are
            // cleared afterwards.
            this.DisposeNonlinearResult();
            this.DisposeLinearResult();
            this.DisposeTopologyOptimizationResult();
            this.DisposeAreaOptimizationResult();
            this.DisposeTopoNonlinearOptimizationResult();
        }

        /// <summary>
        /// Dispose nonlinear result.
        /// </summary>
        public void DisposeNonlinearResult()
        {
            // Entries are disposed rather than closed, and the dictionary is cleared so that a
            // later GetResult loads each case again.
            foreach (var kvp in this.resultDictionaryNonLinear)
            {
                kvp.Value.Dispose();
            }

            this.resultDictionaryNonLinear.Clear();
        }

        /// <summary>
        /// Dispose linear result.
        /// </summary>
        public void DisposeLinearResult()
        {
            // Setting the field to null makes the next GetResultLinear reload from file.
            this.resultLinear?.DisposeResult();
            this.resultLinear = null;
        }

        /// <summary>
        /// Dispose topology optimization result.
        /// </summary>
        public void DisposeTopologyOptimizationResult()
        {
            this.resultTopologyOptimization?.DisposeResult();
            this.resultTopologyOptimization = null;
        }

        /// <summary>
        /// Dispose Area optimization result.
        /// </summary>
        public void DisposeAreaOptimizationResult()
        {
            this.resultAreaOptimization?.DisposeResult();
            this.resultAreaOptimization = null;
        }

        /// <summary>
        /// Dispose topo nonlinear optimization result.
        /// </summary>
        public void DisposeTopoNonlinearOptimizationResult()
        {
            this.resultTopoNonlinearOptimization?.DisposeResult();
            this.resultTopoNonlinearOptimization = null;
        }
        #endregion

        #region IDisposal
        /// <summary>
        /// Dispose model.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing).
            this.Dispose(true);
            // The class declares no finalizer; suppressing it keeps the standard dispose pattern
            // intact.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose model.
        /// </summary>
        /// <param name="disposing">Whether dispose or not.</param>
        private void Dispose(bool disposing)
        {
            // The flag turns every call after the first into a no-op.
            if (!this.disposedValue)
            {
                // Results are released only when disposing is true; the flag is set in either
                // case.
                if (disposing)
                {
                    this.DisposeAllResult();
                }

                this.disposedValue = true;
            }
        }
        #endregion

        /// <summary>
        /// Looks up a cached nonlinear result without loading one and returns null when the case is
        /// absent; a null case throws on GetHashCode.
        /// </summary>
        internal IDRDResultNonLinear TryGetNonLinearResult(DRCalcCase calcCase)
        {
            if (this.resultDictionaryNonLinear.TryGetValue(calcCase.GetHashCode(), out var resultRes))
            {
                return resultRes;
            }

            return null;
        }

        /// <summary>
        /// These accessors return the field as it stands, possibly null, and never trigger a load.
        /// </summary>
        internal DRDResultLinear GetCachedLinearResult() => resultLinear;

        internal DRDResultTopologyOptimization GetCachedTopologyOptimizationResult() => resultTopologyOptimization;

        internal DRDResultAreaOptimization GetCachedAreaOptimizationResult() => resultAreaOptimization;

        internal DRDResultTopoNonlinearOptimization GetCachedTopoNonlinearOptimizationResult() => resultTopoNonlinearOptimization;

        /// <summary>
        /// Deletes result items of calculation cases that are not within the list of current calculation cases
        /// and loads results of the calculation cases that have none yet.
        /// </summary>
        internal void SyncResults()
        {
            // This is a copy: matched cases are removed from it, so afterwards it holds only cases
            // that have no cached result yet.
            List<DRCalcCase> currentCalculationCases = this.ModelProvider.Model2D.CalcCases.ToList();
            List<int> keysToRemove = new List<int>();

            foreach (var kvp in resultDictionaryNonLinear)
            {
                // The match uses the hash of the result's own stored case, then searches the
                // model's current cases for an equal hash.
                int caseId = kvp.Value.CalcCase.GetHashCode();
                DRCalcCase calcCaseInUse = this.ModelProvider.Model2D.CalcCases.FirstOrDefault(item => item.GetHashCode() == caseId);
                if (calcCaseInUse != null)
                {
                    // The result is repointed to the model's current case instance, which carries
                    // the same hash.
                    kvp.Value.UpdateCalcCase(calcCaseInUse);
                    currentCalculationCases.Remove(calcCaseInUse);
                }
                else if (calcCaseInUse == null)
                {
                    keysToRemove.Add(kvp.Key);
                }
            }

            // Removal is deferred to this loop because changing a Dictionary while enumerating it
            // throws InvalidOperationException.
            foreach (int key in keysToRemove)
            {
                IDRDResultNonLinear value = resultDictionaryNonLinear[key];
                resultDictionaryNonLinear.Remove(key);
                value.Dispose();
            }
            var calcCases = currentCalculationCases;

            // Example: cached results for A and B, model cases B and C, gives A disposed and
            // removed, B updated, and C loaded here.
            foreach (var calcCase in calcCases)
            {
                // GetResult loads, saves and stores each remaining case in the dictionary.
                IDRDResultNonLinear result = GetResult(calcCase);
            }

            // Reset possible previously generated results
            resultLinear?.ResetResult(null);
            // Only single results already cached are reset; each stays in its field, so the
            // getters return it without reloading.
            resultTopologyOptimization?.ResetResult(null);
            resultAreaOptimization?.ResetResult(null);
            resultTopoNonlinearOptimization?.ResetResult(null);
        }
    }

}
