/*
 * Computes and caches per-tendon, per-construction-stage stress results for a tendon designer
 * project. Requests enter through GetTendonStageResult, which serves stages already held in a
 * two-level cache (tendon, then stage) and otherwise calls CalculateResult. That method chooses
 * either a standard calculation through an RcsController or a time-dependent path that reads
 * stresses from the helper's TDA results, and writes what it gets back into the cache. The Clear
 * overloads drop entries by stage, design member, check member or 1D member so that those results
 * are recalculated, and SetProject clears everything when the project changes. Calculations run
 * only when the FEM manager reports that everything is calculated.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using GALVENO.UI.Services.Prestress.ServiceOne.Controller;
using GALVENO.Concrete.SingleCheckProject.Builder;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.StructModel.Libraries.ConstructionStage;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.Prestress;
using GALVENO.Services.Prestress.ServiceOne.Controller;
using System.Windows.Input;
using GALVENO.StructModel.Loading.Parameters.Materials;

namespace GALVENO.UI.Services.Prestress
{
    using Results = GALVENO.Results;
    /// <summary>
    /// Class TendonStageResultProvider provides tendon stage results of tendons, cached per construction stage.
    /// </summary>
    public class TendonsStageResultProvider
    {


        /// <summary>
        /// Cache keyed by tendon, then by construction stage. For a pretensioned group,
        /// GetTendonStageResult stores entries under its member tendons rather than under the
        /// group.
        /// </summary>
        private IDictionary<ITendon, IDictionary<IConstructionStage, ITendonStageResult>> results;
        private TendonDesignerProject project;
        /// <summary>
        /// Passed as the tendon results to the standard calculation in CalculateResultStandard.
        /// </summary>
        private TendonResults tendonResults;

        public TendonsStageResultProvider(TendonDesignerProject project, TendonResults tendonResults)
        {
            this.project = project;
            this.tendonResults = tendonResults;
            results = new Dictionary<ITendon, IDictionary<IConstructionStage, ITendonStageResult>>();
        }

        /// <summary>
        /// Clears the cache only when the given project differs from the current one, so setting
        /// the same project again keeps the cached results.
        /// </summary>
        public void SetProject(TendonDesignerProject project)
        {
            if (this.project != project)
            {
                Clear();
                this.project = project;
            }
        }

        /// <summary>
        /// Returns an empty list when the tendon or stages are null or empty. If any requested
        /// stage is missing from the tendon's cache, the whole requested stage list is
        /// recalculated, not only the missing stages, and the list holds what the calculation
        /// returned; stages it could not produce are absent.
        /// </summary>
        public IList<ITendonStageResult> GetTendonStageResult(ITendon tendon, IList<IConstructionStage> stages, ITendonResult tendonResult)
        {
            List<ITendonStageResult> result = new List<ITendonStageResult>();
            if (tendon == null || stages == null || !stages.Any())
            {
                return result;
            }
            List<ITendon> t = new List<ITendon>() { tendon };
            // A pretensioned group is resolved into its member tendons, because results are stored
            // per single tendon.
            if (tendon is IPretensionedTendonGroup)
            {
                t = (tendon as GALVENO.StructModel.Structure.IPretensionedTendonGroup).Tendons.ToList();
            }
            foreach (ITendon tendonItem in t)
            {
                IDictionary<IConstructionStage, ITendonStageResult> stageRes;
                if (tendonItem != null)
                {
                    // Creates the tendon's stage dictionary before calculating so that
                    // CalculateResult can fill it through the stageRes argument in the TDA branch.
                    if (!results.TryGetValue(tendonItem, out stageRes))
                    {
                        stageRes =  new Dictionary<IConstructionStage, ITendonStageResult>();
                        results.Add(tendonItem, stageRes);
                    }
                    // Example: stages A and B are requested and only A is cached; the condition is
                    // true and both A and B go to CalculateResult.
                    if (stages.Any((c) => !stageRes.ContainsKey(c)))
                    {
                        IList<ITendonStageResult> calcResult = CalculateResult(tendonItem, stages, stageRes, tendonResult);
                        if (calcResult != null)
                        {
                            result.AddRange(calcResult);
                        }
                        return result;
                    }
                    else
                    {
                        // all stage results are already performed
                        foreach (var item in stages)
                        {
                            ITendonStageResult itemResult = null;
                            if (stageRes.TryGetValue(item, out itemResult))
                            {
                                result.Add(itemResult);
                            }
                        }
                        return result;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the stages from GetTendonStages. When that returns null for a missing tendon or
        /// load case, GetTendonStageResult treats the stages as absent and returns an empty list.
        /// </summary>
        public IList<ITendonStageResult> GetTendonPrestressedStageResult(ITendon tendon, ITendonResult tendonResult)
        {
            IList<IConstructionStage> stages = GetTendonStages(tendon);
            return GetTendonStageResult(tendon, stages, tendonResult);
        }

        /// <summary>
        /// Replaces the dictionary instead of emptying it, so the old per-tendon dictionaries are
        /// no longer referenced by this provider.
        /// </summary>
        public void Clear()
        {
            results = new Dictionary<ITendon, IDictionary<IConstructionStage, ITendonStageResult>>();
        }

        /// <summary>
        /// Removes the stage from every tendon's cache; the tendon entries remain, possibly empty,
        /// so the next request for that stage recalculates it.
        /// </summary>
        public void Clear(IConstructionStage stage)
        {
            if (stage == null)
            {
                return;
            }
            foreach (var i in results)
            {
                if(i.Value.ContainsKey(stage))
                {
                    i.Value.Remove(stage);
                }
            }
        }

        public void Clear(IDesignMember designMember)
        {
            if (designMember == null)
            {
                return;
            }
            IContainer<ITendon> container = project.ContainerStorage.GetContainer<ITendon>();
            var mbs = designMember.Members;
            // Selects the tendons whose solver allocation contains any member of the design member
            // and removes their whole cache entry. Groups are removed through their member
            // tendons, matching how GetTendonStageResult stores them.
            foreach (ITendon t in container.GetElements().Values.Where((t) => (mbs.Any((m)=>(t as ITendonSolverData).Allocation.Contains(m)))))
            {
                if (t is IPretensionedTendonGroup)
                {
                    IList<ITendon> tendons = (t as IPretensionedTendonGroup).Tendons.ToList();
                    foreach(ITendon tItem in tendons)
                    {
                        results.Remove(tItem);
                    }
                }
                else
                {
                    results.Remove(t);
                }
            }
        }

        public void Clear(ICheckMember checkMember)
        {
            if (checkMember == null)
            {
                return;
            }
            // Clears each design member among the group's members; other member kinds are skipped
            // by OfType.
            var collection = (checkMember as IDesignGroup).GroupMembers;
            foreach (var i in collection.OfType<IDesignMember>())
            {
                Clear(i);
            }
        }

        public void Clear(IMember1D member)
        {
            if (member == null)
            {
                return;
            }

            // Looks up the design members linked to the 1D member through the model index, and
            // only the first linked item is cleared. An item that is not a design member becomes
            // null through the as cast, and Clear then returns at its null check.
            var designMemberEnum = project.StructuralModel.StructModelIndexes.GetLinkedItems("Member1DDesignMem", member);
            if (designMemberEnum != null)
            {
                IModelItem dMember = designMemberEnum.FirstOrDefault();
                Clear(dMember as IDesignMember);
            }
        }

        #region Internal

        /// <summary>
        /// Returns at most two stages: the first stage whose load cases contain the tendon's load
        /// case, and the stage with the largest Time. Example: the load case is in S1 and S3 is the
        /// latest of S1 to S3, giving [S1, S3]; if S1 is itself the latest, only [S1] is returned.
        /// </summary>
        internal IList<IConstructionStage> GetTendonStages(ITendon tendon)
        {
            if (tendon == null || tendon.LoadCase == null)
            {
                return null;
            }
            IContainer<IConstructionStage> container = project.ContainerStorage.GetContainer<IConstructionStage>();
            List<IConstructionStage> res = new List<IConstructionStage>();
            IConstructionStage item = container.GetElements().Values.FirstOrDefault((st) => (st.LoadCases.Contains(tendon.LoadCase)));
            if(item != null)
            {
                res.Add(item);
            }
            //Stage
            item = container.GetElements().Values.MaxByOrDefault(c => c.Time);
            if(item != null && !res.Contains(item))
            {
                res.Add(item);
            }
            return res;
        }


        #endregion Internal

        #region Private

        /// <summary>
        /// Runs the calculation and caches its results, returning only results for the requested
        /// tendon. Returns null when the FEM results are not all calculated, and nothing is cached
        /// in that case.
        /// </summary>
        private IList<ITendonStageResult> CalculateResult(ITendon tendon, IList<IConstructionStage> stages, IDictionary<IConstructionStage, ITendonStageResult> stageRes, ITendonResult tendonResult)
        {
            // Keeps the previous override cursor so it can be put back afterwards, also when an
            // exception is thrown.
            Cursor c = Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            IList<ITendonStageResult> result = null;
            try
            {
            if (this.IsResultAvailable())
            {
                // Results are read in the local internal-force direction, and the helper's
                // CalculationType selects the branch.
                ResultHelper1D resultHelper = new ResultHelper1D(project.ServiceInputParam, InternalForceDirection.LOCAL);
                try
                {
                switch(resultHelper.CalculationType)
                {
                    case CalculationType.Standard:
                        IList<ITendonStageResult> tmpResult = CalculateResultStandard(resultHelper, tendon, stages);
                        if(tmpResult != null)
                        {
                            result = new List<ITendonStageResult>();
                            foreach (var resI in tmpResult)
                            {
                                if(resI != null)
                                {
                                    // Results may cover tendons other than the requested one, so
                                    // each is cached under its own tendon. The out argument
                                    // reassigns the local stageRes variable, not the caller's
                                    // dictionary.
                                    if(!results.TryGetValue(resI.Tendon, out stageRes))
                                    {
                                        stageRes = new Dictionary<IConstructionStage, ITendonStageResult>();
                                        results.Add(resI.Tendon, stageRes);
                                    }
                                    // A stage that is already cached for a tendon in this result
                                    // set is replaced by the new result.
                                    stageRes[resI.Stage] = resI;
                                    // Only results whose TendonUniqueId matches the requested
                                    // tendon are returned to the caller.
                                    if (resI.Tendon.TendonUniqueId == tendon.TendonUniqueId)
                                    {
                                        result.Add(resI);
                                    }
                                }
                            }
                        }
                        break;
                    case CalculationType.TDA:
                        // The TDA path computes results for the requested tendon only.
                        result =  CalculateResultTDA(resultHelper, tendon, stages, tendonResult);
                        if( result != null && result.Any())
                        {
                            // to internal (by stage) results
                            foreach (var r in result)
                            {
                                // Uses the caller's stageRes, which belongs to the requested
                                // tendon; a stage already cached is replaced.
                                stageRes[r.Stage] = r;
                            }
                        }
                        break;

                    default:
                        // Any other calculation type throws; the finally blocks still close the
                        // helper and restore the cursor.
                        throw new NotImplementedException("CalculateResult");
                }
                }
                finally
                {
                    resultHelper.Close();
                }
            }
            }
            finally
            {
                System.Windows.Input.Mouse.OverrideCursor = c;
            }
            return result;
        }

        /// <summary>
        /// For each stage, queries TDA stresses for the tendon and stage pair. A stage result is
        /// built only when stresses exist and tendonResult reports calculated short-term losses;
        /// otherwise that stage is left out of the list.
        /// </summary>
        private IList<ITendonStageResult> CalculateResultTDA(ResultHelper1D resultHelper, ITendon tendon, IList<IConstructionStage> stages, ITendonResult tendonResult)
        {
            List<ITendonStageResult> res = new List<ITendonStageResult>();
            ICssTdaResults resTda = resultHelper.CssTdaResults;
            if (resTda != null)
            {
                foreach (var s in stages)
                {
                    List<Results.ITendonStage> tendonIds = new List<Results.ITendonStage>() {
                        new CssTdaResults.TendonStage(tendon.TendonUniqueId, s.Id)
                    };
                    IList<ITendonStress> tendonStress = null;
                    resTda.GetTendonsStress(tendonIds, ref tendonStress);

                    if (tendonStress != null && tendonResult != null && tendonResult.IsShortTermLossesCalculated)
                    {

                        var tmp = tendonStress.FirstOrDefault(r => r.TendonStage.TendonId == tendon.TendonUniqueId && r.TendonStage.StageId == s.Id);

                        if (tmp.Stresses.Any())
                        {
                            var container = project.ContainerStorage.GetContainer<IMember1D>();
                            TendonStageResult tsr = new TendonStageResult(tendon, s);
                            foreach (var itStr in tmp.Stresses)
                            {
                                IMember1D m;
                                container.GetElements().TryGetValue(itStr.MemberId, out m);
                                var length = m.Geometry.GetLength();
                                // The position along the member is divided by its length to give a
                                // relative position for the local coordinate system. For example,
                                // 2.5 on a member of length 10 gives 0.25.
                                Matrix44 lcs = m.GetLcsOnPositionWithEccentricities(itStr.Positon / length) as Matrix44;

                                IPoint3D x =lcs.Origin;
                                // The local coordinate system's origin and the direction of its X
                                // axis are passed to GetIntersection, which fills the point and
                                // the short-term losses used below.
                                IPoint3D y = new Point3D(lcs.AxisX.DirectionX, lcs.AxisX.DirectionY, lcs.AxisX.DirectionZ);
                                ITendonPoint3D point = new TendonPoint3D();
                                IShortTermLosses[] res5 = null;
                                double val3 = 0;
                                IPoint3D pIntec = null;
                                double stress = 0;
                                double sigmaTransfer = double.NaN;
                                if (tendonResult.GetIntersection(y, x, ref pIntec, ref val3, ref res5))
                                {
                                    point = res5[0].Point;
                                    stress = itStr.Stress;
                                    // sigmaTransfer is the stage stress minus the transfer stress
                                    // of the first intersection result. For example, a stress of
                                    // 1200 and a transfer of 1350 give -150.
                                    sigmaTransfer = itStr.Stress- res5[0].SigmaTransfer;
                                }
                                else
                                {
                                    // Without an intersection, a default point is still added with
                                    // stress 0 and sigmaTransfer NaN, so each stress entry yields
                                    // exactly one point.
                                    point = new TendonPoint3D();
                                }
                                tsr.AddStress(point, stress, sigmaTransfer);

                            }
                            res.Add(tsr);
                        }
                    }
                }
            }
            return res;
        }

        private ITendonStageResult CalculateResultCompForces(ResultHelper1D resultHelper, ITendon tendon, IConstructionStage stage)
        {
            ITendonStageResult result = null;
            ITendonForces tendonForces = resultHelper.TendonForces;
            if (tendonForces != null)
            {
                var valPos = tendonForces.GetTendonForces(tendon, stage);
                if(valPos.Any())
                {
                    result = new TendonStageResult(tendon, stage);
                    foreach (var v in valPos)
                    {
                        result.AddStress(new TendonPoint3D() { Position = v.Possition}, v.Value, Double.NaN);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the first design member whose members include any member of the tendon's
        /// allocation, and returns null when none exists, which leaves GetTendonStageResult with an
        /// empty list. Result classes for internal forces and stress at the serviceability limit
        /// state are passed to an RcsController built around a proxy of the project, and that
        /// controller computes the stage results for the design member.
        /// </summary>
        private IList<ITendonStageResult> CalculateResultStandard(ResultHelper1D resultHelper, ITendon tendon, IList<IConstructionStage> stages)
        {
            IList<ITendonStageResult> result = null;
            IDesignMember dm = null;
            foreach (var item in project.ContainerStorage.GetContainer<IDesignMember>().GetElements().Values)
            {
                if((tendon as ITendonSolverData).Allocation.Any((a)=>(item.Members.Contains(a))))
                {
                    dm = item;
                    break;
                }
            }
            if (dm == null)
            {
                return result;
            }

            ResultClassProvider rcp = new ResultClassProvider(new ResultClassProviderData(project.StructuralModel), null, TypeConditionRC.ServiceabilityLimitState);
            RcsController controller = new RcsController(new TendonDesignerProjectProxy(this.project), null, project.ProjectAttribute.GenerationStrategy,
                rcp.GetResultsClass(TypeResultsClass.InternalForces), rcp.GetResultsClass(TypeResultsClass.Stress), null, null, null, null, null);
            result = controller.CalculateTendonStageResult(dm, tendonResults, stages);
            return result;
        }

        private bool IsResultAvailable()
        {
            // Gates every calculation in CalculateResult.
            return project.FemCalcManager.IsAllCalculated;
        }

        #endregion Private

    }
}
