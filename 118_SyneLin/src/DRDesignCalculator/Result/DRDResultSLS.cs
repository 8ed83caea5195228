/*
 * Holds a set of serviceability result models, at most one per model type, and treats one of them
 * as active. Nearly every query member forwards to the active model and, when there is none,
 * returns null or a fixed default instead of throwing. AddModel makes the first model added
 * active, RemoveModel moves the active role to another model when the active one is removed, and
 * the ActiveModel getter falls back to the first stored entry. Close, Dispose and ChangeCalcCase
 * act on every stored model, while SetAnalysisModel and the ResultMap setter touch only the active
 * one.
 */
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using CI.Common;
using System.Collections.Generic;
using System;
using SyneLin.DRDesignCalculator.Check;
using CI.Geometry3D;
using CI.Geometry2D;
using System.Windows;
using static SyneLin.DRDesignCalculator.Result.ResultAnalyticMap;
using AnalysisModel;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
    /// <summary>
    /// Result object for serviceability limit state.
    /// </summary>
    public class DRDResultSLS : IDRDResultNonLinear
    {
        /// <summary>
        /// One model per ModelType key; AddModel refuses a second model for a key that is already
        /// present rather than replacing it.
        /// </summary>
        private readonly IDictionary<DRDResultModelSLS.ModelType, DRDResultModelSLS> models;

        /// <summary>
        /// Either null or one of the values in models; AddModel, SetActiveModel, RemoveModel and
        /// the ActiveModel getter are the only places that change it.
        /// </summary>
        private DRDResultModelSLS activeModel;

        public DRDResultSLS(DRDResultProvider resultProvider, DRCalcCase calcCase)
        {
            // The instance starts with no models and no active model, so every forwarding member
            // returns its null or default result until AddModel is called.
            models = new Dictionary<DRDResultModelSLS.ModelType, DRDResultModelSLS>();
            activeModel = null;
        }

        /// <summary>
        /// Gets current active result model.
        /// </summary>
        public DRDResultModelSLS ActiveModel
        {
            get
            {
                // The fallback only runs while the field is null; once set, the cached model is
                // returned without looking at the dictionary again.
                if (this.activeModel == null)
                {
                    if (this.models.Count > 0)
                    {
                        // First() takes whichever entry the dictionary enumerates first, so the
                        // pick does not depend on the model type's value.
                        var firstElement = this.models.First();
                        this.activeModel = firstElement.Value;
                    }
                }
                // Null when no model has been added.
                return activeModel;
            }
        }

        /// <summary>
        /// Gets collection of initialized result models.
        /// </summary>
        public IEnumerable<DRDResultModelSLS> Models { get { return this.models.Values; } }

        /// <summary>
        /// Sets active model by specification
        /// </summary>
        /// <param name="modelType">Type of model.</param>
        public void SetActiveModel(DRDResultModelSLS.ModelType modelType)
        {
            // An unknown type is ignored without error, and the current active model stays as it
            // was.
            if (this.models.ContainsKey(modelType))
            {
                this.activeModel = this.models[modelType];
            }
        }

        /// <summary>
        /// Returns true only when the model was stored; a type that is already present gives false
        /// and leaves the existing model and the active model unchanged.
        /// </summary>
        public bool AddModel(DRDResultModelSLS model)
        {
            // model.Type is read before the try block, so a null model throws here instead of
            // returning false.
            if (models.ContainsKey(model.Type))
            {
                return false;
            }
            // Any exception from Add is turned into a false return, and activeModel is then left
            // untouched because the assignment comes after Add.
            try
            {
                models.Add(model.Type, model);
                // Only the first model added becomes active automatically; later additions need
                // SetActiveModel.
                if (activeModel == null)
                    activeModel = model;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false for a type that is not stored; otherwise it returns the result of removing
        /// the entry.
        /// </summary>
        public bool RemoveModel(DRDResultModelSLS.ModelType modelType)
        {
            if (models.ContainsKey(modelType))
            {
                // The active role is reassigned before the entry is removed so the field never
                // points at a model that is gone. Example: with models A and B and A active,
                // removing A makes B active; removing B instead leaves A active.
                if (this.models[modelType] == this.activeModel)
                {
                    if (this.models.Count > 1)
                    {
                        // The predicate skips the entry being removed; Count > 1 guarantees at
                        // least one other entry, so First cannot throw here.
                        var firstElement = this.models.First(c => c.Key != modelType);
                        this.activeModel = firstElement.Value;
                    }
                    else
                    {
                        // Removing the only model leaves no active model, so the forwarders return
                        // their defaults.
                        this.activeModel = null;
                    }

                }
                return models.Remove(modelType);
            }
            return false;
        }

        public void CalculateAllExtremes(IEnumerable<object> data, System.Threading.CancellationTokenSource cancelToken)
        {
        }

        /// <summary>
        /// Like all the forwarders below, this uses the null-conditional call, so it returns null
        /// when there is no active model.
        /// </summary>
        public IDictionary<string, IEnumerable<CheckMinMaxValue1D>> GetCheckMinMaxValue1D(CheckValue1D value, IEnumerable<IReinforcement2D> reinforcements, Int32 index)
        {
            return ActiveModel?.GetCheckMinMaxValue1D(value, reinforcements, index);
        }
        public IDictionary<String, IEnumerable<CheckMinMaxValue2D>> GetCheckMinMaxValue2D(CheckValue2D value, Element2DValueType valueType, IEnumerable<MemberPart2D> parts, Int32 index)
        {
            return ActiveModel?.GetCheckMinMaxValue2D(value, valueType, parts, index);
        }

        public Boolean HasResult
        {
            get
            {
                // No result is reported when there is no active model or no analysis model has
                // been attached to it.
                if (ActiveModel == null || ActiveModel.AnalysisModel == null)
                    return false;
                ISolverStatus solverStatus;
                // GetStatus reports through its return value whether the status could be read; the
                // status itself comes back through the out parameter.
                bool ok = ActiveModel.AnalysisModel.SolverStatus.GetStatus(out solverStatus);

                // A result counts as present only when the status was read, the solver reports
                // completion, and the stop reason is not MaxNumberOfIterationsReached. Hitting the
                // iteration limit makes this false even after a completed run.
                return (ok && solverStatus.IsCompleted && solverStatus.StopReason != AnalysisModel.StopReasonType.MaxNumberOfIterationsReached);
            }
        }

        public AnalysisModel.StopReasonType CalculationStopReason
        {
            get
            {
                // With nothing to query, NotConverged is returned as the stop reason.
                if (ActiveModel == null || ActiveModel.AnalysisModel == null)
                    return AnalysisModel.StopReasonType.NotConverged;
                ISolverStatus solverStatus;
                bool ok = ActiveModel.AnalysisModel.SolverStatus.GetStatus(out solverStatus);

                return solverStatus.StopReason;
            }
        }

        public IDRModel2D ModelDR2D
        {
            get
            {
                // The 2D model is taken from the active model's result provider's project, so it
                // is null when either the active model or its provider is missing.
                if (ActiveModel == null)
                    return null;
                if (ActiveModel.ResultProvider != null)
                    return ActiveModel.ResultProvider.Project.ModelDR2D;
                return null;
            }
        }

        public AnalysisModel.IAnalysisModel AnalysisModel
        {
            get
            {
                if (ActiveModel == null)
                    return null;
                return ActiveModel.AnalysisModel;
            }
        }
        public DRModel2DNonConformities Nonconformities
        {
            get
            {
                if (ActiveModel == null)
                    return null;
                return ActiveModel.Nonconformities;
            }
        }

        public DRDResultProvider ResultProvider
        {
            get
            {
                if (ActiveModel == null)
                    return null;
                return ActiveModel.ResultProvider;
            }
        }

        /// <summary>
        /// Each stored model is closed, skipping null entries, and the dictionary is then emptied.
        /// </summary>
        public void Close()
        {
            foreach (var item in models)
            {
                DRDResultModelSLS model = item.Value;
                if (model == null)
                    continue;
                model.Close();
            }
            models.Clear();
        }

        public Element1DValues GetElement1DValues(MinMaxValue1D minMaxValue)
        {
            return ActiveModel?.GetElement1DValues(minMaxValue);
        }
        public Element2DValues GetElement2DValues(MinMaxValue2D minMaxValue)
        {
            return ActiveModel?.GetElement2DValues(minMaxValue);
        }
        /// <summary>
        /// The two overloads select elements either by member part or by a single FEM element id;
        /// the increment picks the result step.
        /// </summary>
        public IEnumerable<ResultElement2D> GetResult2D(ResultElement2DReader.ResultType resultType, MemberPart2D part, int increment)
        {
            return ActiveModel?.GetResult2D(resultType, part, increment);
        }
        public IEnumerable<ResultElement2D> GetResult2D(ResultElement2DReader.ResultType resultType, int femElementId, int increment)
        {
            return ActiveModel?.GetResult2D(resultType, femElementId, increment);
        }
        public IEnumerable<ResultElement2D> GetStresses2D(MemberPart2D part, int increment)
        {
            return ActiveModel?.GetStresses2D(part, increment);
        }
        public IEnumerable<ResultElement2D> GetStresses2D(IEnumerable<IAnalysisElemBase> elements, int increment)
        {
            return ActiveModel?.GetStresses2D(elements, increment);
        }
        public IEnumerable<ResultElement2D> GetStrains2D(MemberPart2D part, int increment)
        {
            return ActiveModel?.GetStrains2D(part, increment);
        }
        public IEnumerable<ResultElement2D> GetStrains2D(IEnumerable<IAnalysisElemBase> elements, int increment)
        {
            return ActiveModel?.GetStrains2D(elements, increment);
        }
        public IEnumerable<ResultElement2D> GetInternalForces2D(MemberPart2D part, int increment)
        {
            return ActiveModel?.GetInternalForces2D(part, increment);
        }

        public IEnumerable<ResultElement2D> GetCriteria2D(MemberPart2D part, int increment)
        {
            return ActiveModel?.GetCriteria2D(part, increment);
        }

        public IEnumerable<ResultElement2D> GetCriteriaConcrete2D(MemberPart2D part, int increment)
        {
            return ActiveModel?.GetCriteriaConcrete2D(part, increment);
        }

        public IEnumerable<ResultElement1D> GetInternalForces1D(IReinforcement2D reinforcement, int increment)
        {
            return ActiveModel?.GetInternalForces1D(reinforcement, increment);
        }
        public IEnumerable<ResultElement1D> GetInternalForces1D(ITendon2D tendon, int increment)
        {
            return ActiveModel?.GetInternalForces1D(tendon, increment);
        }
        public IEnumerable<ResultElement1D> GetResult1D(ResultElement1DReader.ResultType resultType, IReinforcement2D reinforcement, int increment)
        {
            return ActiveModel?.GetResult1D(resultType, reinforcement, increment);
        }
        public IEnumerable<ResultElement1DBase> GetResult1D(ResultElement1DReader.ResultType resultType, int femElementId, int increment)
        {
            return ActiveModel?.GetResult1D(resultType, femElementId, increment);
        }
        public IEnumerable<ResultElement1D> GetStrains1D(IReinforcement2D reinforcement, int increment)
        {
            return ActiveModel?.GetStrains1D(reinforcement, increment);
        }
        public IEnumerable<ResultElement1D> GetStrains1D(ITendon2D tendon, int increment)
        {
            return ActiveModel?.GetStrains1D(tendon, increment);
        }
        public IEnumerable<ResultElement1D> GetStresses1D(IReinforcement2D reinforcement, int increment)
        {
            return ActiveModel?.GetStresses1D(reinforcement, increment);
        }
        public IEnumerable<ResultElement1D> GetStresses1D(ITendon2D tendon, int increment)
        {
            return ActiveModel?.GetStresses1D(tendon, increment);
        }
        public IEnumerable<ResultNode> GetResultNode(ResultNodeReader.ResultType resultType, MemberPart2D part, int increment)
        {
            return ActiveModel?.GetResultNode(resultType, part, increment);
        }
        public IEnumerable<ResultNode> GetResultNode(ResultNodeReader.ResultType resultType, IEnumerable<int> nodeIds, int increment)
        {
            return ActiveModel?.GetResultNode(resultType, nodeIds, increment);
        }
        public IEnumerable<ResultNode> GetResultPoint(ResultPointReader.ResultType resultType, MemberPart2D part, int increment)
        {
            return ActiveModel?.GetResultPoint(resultType, part, increment);
        }
        public IEnumerable<ResultNode> GetResultPoint(ResultPointReader.ResultType resultType, IEnumerable<int> pointIds, int increment)
        {
            return ActiveModel?.GetResultPoint(resultType, pointIds, increment);
        }
        /// <summary>
        /// The three overloads select nodes by member part, by 3D points or by node ids, each for
        /// one increment.
        /// </summary>
        public IEnumerable<ResultNode> GetDeformationNodes(MemberPart2D part, int increment)
        {
            return ActiveModel?.GetDeformationNodes(part, increment);
        }
        public IEnumerable<ResultNode> GetDeformationNodes(IEnumerable<IPoint3D> nodes, int increment)
        {
            return ActiveModel?.GetDeformationNodes(nodes, increment);
        }
        public IEnumerable<ResultNode> GetDeformationNodes(IEnumerable<int> nodeIds, int increment)
        {
            return ActiveModel?.GetDeformationNodes(nodeIds, increment);
        }
        public IEnumerable<ResultNode> GetDeformationPoints(MemberPart2D part, int increment)
        {
            return ActiveModel?.GetDeformationPoints(part, increment);
        }
        public IEnumerable<ResultNode> GetDeformationPoints(IEnumerable<IVertex> points, int increment)
        {
            return ActiveModel?.GetDeformationPoints(points, increment);
        }
        /// <summary>
        /// Reactions for one support, with supportIndex passed through unchanged to the active
        /// model.
        /// </summary>
        public IEnumerable<ResultNode> GetSupportReaction(Support2D support, Int32 supportIndex, int increment)
        {
            return ActiveModel?.GetSupportReaction(support, supportIndex, increment);
        }
        public InternalForce GetSupportReactionResult(IEnumerable<Support2D> supports, Point point, int increment)
        {
            return ActiveModel?.GetSupportReactionResult(supports, point, increment);
        }
        /// <summary>
        /// Only the active model receives the analysis model and nonconformities; other stored
        /// models keep theirs. With no active model the call does nothing.
        /// </summary>
        public void SetAnalysisModel(AnalysisModel.IAnalysisModel analysisModel, DRModel2DNonConformities nonconformities)
        {
            if (ActiveModel == null)
                return;
            ActiveModel.SetAnalysisModel(analysisModel, nonconformities);
        }
        public DRDResultMap ResultMap
        {
            get
            {
                if (ActiveModel == null)
                    return null;
                return ActiveModel.ResultMap;
            }
            // A value set while there is no active model is dropped, and the getter then returns
            // null.
            set
            {
                if (ActiveModel != null)
                    ActiveModel.ResultMap = value;
            }
        }

        /// <summary>
        /// Reads the calculation case of the active model only, while ChangeCalcCase below updates
        /// every stored model.
        /// </summary>
        public DRCalcCase CalcCase
        {
            get
            {
                if (ActiveModel == null)
                    return null;
                return ActiveModel.CalcCase;
            }
        }
        public Int32 NumberIncrement
        {
            get
            {
                // Zero increments are reported when there is no active model.
                if (ActiveModel == null)
                    return 0;
                return ActiveModel.NumberIncrement;
            }
        }
        public IEnumerable<Single> IncrementCoeffs
        {
            get
            {
                if (ActiveModel == null)
                    return null;
                return ActiveModel.IncrementCoeffs;
            }
        }

        public IEnumerable<IncrementCoefficient> IncrementCoefficients
        {
            get
            {
                if (ActiveModel == null)
                    return null;
                return ActiveModel.IncrementCoefficients;
            }
        }

        public IEnumerable<Single> SubCaseIncrementCoeffs(SubCaseType subCase)
        {
            return this.ActiveModel?.SubCaseIncrementCoeffs(subCase);
        }

        public IEnumerable<Int32> SubCaseIncrementInxs(SubCaseType subCase)
        {
            return this.ActiveModel?.SubCaseIncrementInxs(subCase);
        }
        /// <summary>
        /// -1 signals that no active model could supply an index.
        /// </summary>
        public Int32 GetIncrementIndex(IncremetType incrementType, SubCaseType subCase)
        {
            return ActiveModel == null ? -1 : ActiveModel.GetIncrementIndex(incrementType, subCase);
        }

        public SubCaseType GetSubCaseTypeByIncrement(Int32 increment)
        {
            // The null-coalescing fallback gives Undef when there is no active model.
            return ActiveModel?.GetSubCaseTypeByIncrement(increment) ?? SubCaseType.Undef;
        }

        public Single GetIncrementCoeff(Int32 increment, SubCaseType subCaseType)
        {
            // 0 is returned as the coefficient when there is no active model.
            return ActiveModel?.GetIncrementCoeff(increment, subCaseType) ?? 0;
        }
        public Boolean IsAnyIncrementCoeff(SubCaseType subCaseType)
        {
            // False when there is no active model, so callers cannot tell that case apart from a
            // model that has no coefficient for the sub-case.
            return ActiveModel?.IsAnyIncrementCoeff(subCaseType) ?? false;
        }

        /// <summary>
        /// The overload with an increment limits extremes to that step; the overload without one
        /// passes no increment to the active model.
        /// </summary>
        public IEnumerable<MinMaxValue2D> GetMinMaxValue2D(Element2DValue value, Element2DValueType valueType, IEnumerable<MemberPart2D> parts, Int32 increment)
        {
            return ActiveModel?.GetMinMaxValue2D(value, valueType, parts, increment);
        }
        public IEnumerable<MinMaxValue2D> GetMinMaxValue2D(Element2DValue value, Element2DValueType valueType, IEnumerable<MemberPart2D> parts)
        {
            return ActiveModel?.GetMinMaxValue2D(value, valueType, parts);
        }
        public IEnumerable<MinMaxValue1D> GetMinMaxValue1D(Element1DValue value, IEnumerable<IReinforcement2D> reinforcements, Int32 increment)
        {
            return ActiveModel?.GetMinMaxValue1D(value, reinforcements, increment);
        }
        public IEnumerable<MinMaxValue1D> GetMinMaxValue1D(Element1DValue value, IEnumerable<IReinforcement2D> reinforcements)
        {
            return ActiveModel?.GetMinMaxValue1D(value, reinforcements);
        }
        /// <summary>
        /// Tendon counterpart of the reinforcement extremes, returning tendon-specific min/max
        /// values.
        /// </summary>
        public IEnumerable<MinMaxTendonValue1D> GetMinMaxValue1D(Element1DValue value, IEnumerable<ITendon2D> tendons)
        {
            return ActiveModel?.GetMinMaxValue1D(value, tendons);
        }
        public IEnumerable<MinMaxValueNode> GetMinMaxValueNode(NodeValue value, IEnumerable<MemberPart2D> parts, Int32 increment)
        {
            return ActiveModel?.GetMinMaxValueNode(value, parts, increment);
        }

        public InternalForce GetImpulseActionResult(IEnumerable<LoadImpulse2D> impulses, Point point, int increment)
        {
            return ActiveModel?.GetImpulseActionResult(impulses, point, increment);
        }
        /// <summary>
        /// The dictionary maps integer keys to diagram polygons; the overload below takes an
        /// integer id and returns a single polygon.
        /// </summary>
        public IDictionary<Int32, IPolygon2D> GetReinforcementDiagram(IReinforcement2D reinforcement)
        {
            return ActiveModel?.GetReinforcementDiagram(reinforcement);
        }
        /// <summary>
        /// Returns pairs of doubles keyed by integer for one reinforcement at one increment; the
        /// tendon overload below works the same way.
        /// </summary>
        public IDictionary<Int32, Tuple<Double, Double>> GetDataBondLimit1DIncludeEndLimit(IReinforcement2D reinforcement, Int32 increment)
        {
            return ActiveModel?.GetDataBondLimit1DIncludeEndLimit(reinforcement, increment);
        }
        public IDictionary<Int32, Tuple<Double, Double>> GetDataBondLimit1DIncludeEndLimit(ITendon2D tendon, Int32 increment)
        {
            return ActiveModel?.GetDataBondLimit1DIncludeEndLimit(tendon, increment);
        }
        public IDictionary<Int32, Int32> GetReinforcementDiagramId(IReinforcement2D reinforcement)
        {
            return ActiveModel?.GetReinforcementDiagramId(reinforcement);
        }
        public IPolygon2D GetReinforcementDiagram(Int32 id)
        {
            return ActiveModel?.GetReinforcementDiagram(id);
        }
        public IEnumerable<ResultElement1D> GetBondStresses1D(IReinforcement2D reinforcement, Int32 increment)
        {
            return ActiveModel?.GetBondStresses1D(reinforcement, increment);
        }
        public IEnumerable<ResultElement1D> GetBondStresses1D(ITendon2D tendon, Int32 increment)
        {
            return ActiveModel?.GetBondStresses1D(tendon, increment);
        }
        public IEnumerable<ResultElement1D> GetBondStrains1D(IReinforcement2D reinforcement, Int32 increment)
        {
            return ActiveModel?.GetBondStrains1D(reinforcement, increment);
        }
        public IEnumerable<ResultElement1D> GetBondStrains1D(Int32 femElementId, Int32 increment)
        {
            return ActiveModel?.GetBondStrains1D(femElementId, increment);
        }
        public IEnumerable<ResultElement1D> GetBondStrains1D(ITendon2D tendon, Int32 increment)
        {
            return ActiveModel?.GetBondStrains1D(tendon, increment);
        }
        /// <summary>
        /// Each list entry pairs two 1D result elements, as produced by the active model.
        /// </summary>
        public IList<Tuple<ResultElement1DBase, ResultElement1DBase>> GetBushResult1D(IReinforcement2D reinforcement, Int32 increment)
        {
            return ActiveModel?.GetBushResult1D(reinforcement, increment);
        }
        public IList<Tuple<ResultElement1DBase, ResultElement1DBase>> GetBushResult1D(ITendon2D tendon, Int32 increment)
        {
            return ActiveModel?.GetBushResult1D(tendon, increment);
        }
        public IEnumerable<DataElement1D> GetDataBond1D(IReinforcement2D reinforcement)
        {
            return ActiveModel?.GetDataBond1D(reinforcement);
        }
        public IEnumerable<DataElement1D> GetDataBond1D(ITendon2D tendon)
        {
            return ActiveModel?.GetDataBond1D(tendon);
        }
        /// <summary>
        /// The two overloads select 1D data either by reinforcement or by FEM element id for the
        /// given data type.
        /// </summary>
        public IEnumerable<DataElement1D> GetData1D(DataType dataType, IReinforcement2D reinforcement)
        {
            return ActiveModel?.GetData1D(dataType, reinforcement);
        }
        public IEnumerable<DataElement1D> GetData1D(DataType dataType, Int32 femElementId)
        {
            return ActiveModel?.GetData1D(dataType, femElementId);
        }
        public IEnumerable<DataElement1D> GetDataBondLimit1D(IReinforcement2D reinforcement)
        {
            return ActiveModel?.GetDataBondLimit1D(reinforcement);
        }
        public IEnumerable<DataElement1D> GetDataTensionStiffening1D(IReinforcement2D reinforcement)
        {
            return ActiveModel?.GetDataTensionStiffening1D(reinforcement);
        }
        public IEnumerable<DataElement1D> GetDataTensionStiffening1D(ITendon2D tendon)
        {
            return ActiveModel?.GetDataTensionStiffening1D(tendon);
        }

        /// <summary>
        /// Every non-null stored model gets the new calculation case, not only the active one.
        /// </summary>
        public void ChangeCalcCase(DRCalcCase calcCase)
        {
            foreach (var item in models)
            {
                DRDResultModelSLS model = item.Value;
                if (model == null)
                    continue;
                model.ChangeCalcCase(calcCase);
            }
        }

        #region IDisposable implementation block

        /// <summary>
        /// Set once disposal has run so repeated Dispose calls do nothing.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Implementation of IDisposable.
        /// </summary>
		public void Dispose()
        {
            // Dispose of the managed and unmanaged resources used
            Dispose(true);
            // Tell the garbage collector that the object doesn't require any
            // cleanup when collected since Dispose was called explicitly.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Models are disposed only on the explicit path; the flag is still set afterwards
                // on either path.
                if (disposing)
                {
                    // Null entries are skipped, then the dictionary is emptied, so a later Close
                    // finds nothing to close.
                    foreach (var item in models)
                    {
                        DRDResultModelSLS model = item.Value;
                        if (model == null)
                            continue;
                        model.Dispose();
                    }
                    models.Clear();
                }

                disposed = true;
            }
        }
        #endregion
        /// <summary>
        /// Tendon extremes limited to one increment, alongside the overload without an increment.
        /// </summary>
        public IEnumerable<MinMaxTendonValue1D> GetMinMaxValue1D(Element1DValue value, IEnumerable<ITendon2D> tendons, int increment)
        {
            return ActiveModel?.GetMinMaxValue1D(value, tendons, increment);
        }
        /// <summary>
        /// Tendon diagrams keyed by integer, mirroring the reinforcement diagram members; the
        /// id-based overload below returns one polygon.
        /// </summary>
        public IDictionary<Int32, IPolygon2D> GetTendonDiagram(ITendon2D tendon)
        {
            return ActiveModel?.GetTendonDiagram(tendon);
        }
        public IDictionary<Int32, Int32> GetTendonDiagramId(ITendon2D tendon)
        {
            return ActiveModel?.GetTendonDiagramId(tendon);
        }
        public IPolygon2D GetTendonDiagram(Int32 id)
        {
            return ActiveModel?.GetTendonDiagram(id);
        }
        /// <summary>
        /// Tendon overload that returns tendon-specific element values for a tendon min/max entry.
        /// </summary>
        public Element1DTendonValues GetElement1DValues(MinMaxTendonValue1D minMaxValue)
        {
            return ActiveModel?.GetElement1DValues(minMaxValue);
        }
    }
}
