/*
 * Caches tendon calculation results in two dictionaries, one for ordinary runs and one for
 * continuous runs along the tendon curve, and computes short-term losses and equivalent loads into
 * them on demand. CreateResult finds or creates the cached entry. GetResult then fills in missing
 * short-term losses through the losses provider and missing equivalent loads through the
 * equivalent load calculator. The Clear methods drop computed data but keep the entries. Changing
 * EqLoadMaxDistance empties every cached equivalent load, so the next GetResult recomputes it with
 * the new spacing.
 */
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.ConstructionStage;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Represent collection for calculation results of tendons.
    /// </summary>
    public class TendonResults : CI.Common.NotifyPropertyChangedImpl
    {
        #region private

        private TendonDesignerProject project;
        /// <summary>
        /// Losses provider shared by all calls; it both creates the result objects and computes
        /// short-term losses into them.
        /// </summary>
        private ILossesCalculationProvider provider = new LossesCalculatorProvider();
        /// <summary>
        /// Equivalent load calculator built once with its own loading and geometry item factories
        /// and reused for every tendon.
        /// </summary>
        private EquivalentLoadCalculator elc = new EquivalentLoadCalculator(new GALVENO.StructModel.Loading.LoadingItemFactoryEC(null), new CI.Geometry3D.GeomItemFactory3D(null));

        private IDictionary<ITendon, ITendonResult> results = new Dictionary<ITendon, ITendonResult>();
        /// <summary>
        /// Results for continuous runs (continuous = true), while results holds the others; a
        /// tendon may have an entry in each.
        /// </summary>
        private IDictionary<ITendon, ITendonResult> results2 = new Dictionary<ITendon, ITendonResult>();

        /// <summary>
        /// Maximal distance between two equivalent loads.
        /// </summary>
        private double eqLoadMaxDistance = 1d;

        /// <summary>
        /// Type of equivalent load.
        /// </summary>
        private EquivalentLoadType eqLoadType = EquivalentLoadType.Line;
        #endregion

        #region ctor

        /// <summary>
        /// C-tor.
        /// </summary>
        /// <param name="project">project</param>
        public TendonResults(TendonDesignerProject project)
        {
            this.project = project;
        }

        #endregion

        #region public properties
        /// <summary>
        /// Gets results.
        /// </summary>
        public IDictionary<ITendon, ITendonResult> Results
        {
            get { return results; }
        }

        /// <summary>
        /// Gets and sets project.
        /// </summary>
        public TendonDesignerProject Project
        {
            get { return project; }
            set { project = value; }
        }

        /// <summary>
        /// Represents maximal distance between two equivalent loads.
        /// </summary>
        public double EqLoadMaxDistance
        {
            get
            {
                return eqLoadMaxDistance;
            }
            set
            {
                if (eqLoadMaxDistance != value)
                {
                    eqLoadMaxDistance = value;
                    // Cached equivalent loads depend on this spacing, so they are dropped in both
                    // dictionaries when it changes; short-term losses are kept.
                    ClearEquivalentLoads();
                    OnPropertyChanged("EqLoadMaxDistance");
                }
            }
        }

        /// <summary>
        /// Represents type of equivalent load.
        /// </summary>
        public EquivalentLoadType EqLoadType
        {
            get
            {
                return eqLoadType;
            }
            set
            {
                if (eqLoadType != value)
                {
                    eqLoadType = value;
                    // Only raises the notification; cached equivalent loads are left as they are.
                    OnPropertyChanged("EqLoadType");
                }
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Add new results to storage.
        /// </summary>
        /// <param name="newResult">result</param>
        public void AddResult(ITendonResult newResult)
        {
            // Only the non-continuous dictionary is updated. An existing entry for the same tendon
            // is removed first, so the Add that follows does not meet a duplicate key.
            if (OpenResult(newResult.Tendon, false) != null)
                results.Remove(newResult.Tendon);
            results.Add(newResult.Tendon, newResult);
        }

        /// <summary>
        /// Deletes results.
        /// </summary>
        /// <param name="tendon">tendon</param>
        public void DeleteResult(ITendon tendon)
        {
            if (tendon == null)
                return;
            // Removes the entry from both dictionaries; a null tendon or one with no entry is
            // ignored.
            if (OpenResult(tendon, false) != null)
                results.Remove(tendon);
            if (OpenResult(tendon, true) != null)
                results2.Remove(tendon);
        }

        /// <summary>
        /// Gives results for the specified tendon. It doesn't recalculate results.
        /// </summary>
        /// <param name="tendon">tendon</param>
        /// <param name="concrSetup">concrete setup</param>
        /// <param name="continuous">TRUE to calculate results for tendon group, FALSE otherwise</param>
        public ITendonResult GetLosses(ITendon tendon, GALVENO.Services.Setup.ICalculationSetup concrSetup = null, bool continuous = false)
        {
            // Returns the cached or newly created result with the given concrete setup and
            // computes nothing, so a new entry has neither losses nor an equivalent load yet.
            return CreateResult(tendon, concrSetup, continuous);
        }

        /// <summary>
        /// Gives results for the specified tendon.
        /// </summary>
        /// <param name="tendon">tendon</param>
        /// <param name="concrSetup">concrete setup</param>
        /// <param name="recalcShortTermLossesOnly">if true, only effect of prestressing force is recalculated</param>
        /// <param name="continuous">TRUE to calculate results for tendon group, FALSE otherwise</param>
        public ITendonResult GetResult(ITendon tendon, IPretensionedCalculationData pretensionedData, GALVENO.Services.Setup.ICalculationSetup concrSetup = null, bool recalcShortTermLossesOnly = false, bool continuous = false)
        {
            ITendonResult tResult = CreateResult(tendon, concrSetup, continuous);
            if (tResult != null)
            {
                // Losses are computed only when the cached result lacks them, and a result cleared
                // by ClearResult gets them computed again here.
                if (!tResult.IsShortTermLossesCalculated)
                {
                    ILossesCalculationSetup setup = new LossesCalculationSetup();
                    // Code, annex and code type are copied only when the project carries them;
                    // without project data the setup keeps its defaults.
                    if (project.ProjectData != null)
                    {
                        setup.Code = project.ProjectData.Code;
                        if (project.ProjectData.CodeDependentData is CI.ProjectData.IProjectDataEc)
                        {
                            setup.Annex = (project.ProjectData.CodeDependentData as CI.ProjectData.IProjectDataEc).AnnexCode;

                            if (project.ProjectConcreteCalcData is GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2)
                            {
                                setup.CodeType = (project.ProjectConcreteCalcData as GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2).CodeType;
                            }
                        }
                    }
                    // Continuous runs use a fixed 1 degree angle step and a 0.1 segment length.
                    // Other runs take the angle step from the prestress setup and use a 0.3
                    // segment length.
                    if (continuous)
                    {
                        setup.DeltaAngle = CI.Mathematics.Conversions.DegreesToRadians(1.0);
                        setup.MaxLength = 0.1;
                    }
                    else
                    {
                        setup.DeltaAngle = project.PrestressSetup.MaxAngleChange;
                        setup.MaxLength = 0.3;
                    }
                    provider.CalculateShorttermLosses(tendon as ITendonCalculationData, pretensionedData, setup, ref tResult);
                    // New losses make any stored equivalent load stale, so it is cleared here and
                    // the block below can recompute it unless recalcShortTermLossesOnly is set.
                    tResult.ClearEquivalentLoad();
                }

                if (!tResult.IsEquivalentLoadCalculated && !recalcShortTermLossesOnly)
                {
                    // For a pretensioned tendon group, each member tendon is computed into a fresh
                    // result object that is not cached. Their equivalent loads are then merged
                    // into the group result.
                    if (tendon is IPretensionedTendonGroup)
                    {
                        IList<ITendonResult> tRess = new List<ITendonResult>();
                        foreach (ITendon t in (tendon as IPretensionedTendonGroup).Tendons)
                        {
                            ITendonResult tendonResult = provider.CreateTendonResultObject(t);

                            ILossesCalculationSetup setup = new LossesCalculationSetup();
                            if (project.ProjectData != null)
                            {
                                setup.Code = project.ProjectData.Code;
                                if (project.ProjectData.CodeDependentData is CI.ProjectData.IProjectDataEc)
                                {
                                    setup.Annex = (project.ProjectData.CodeDependentData as CI.ProjectData.IProjectDataEc).AnnexCode;

                                    if (project.ProjectConcreteCalcData is GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2)
                                    {
                                        setup.CodeType = (project.ProjectConcreteCalcData as GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2).CodeType;
                                    }
                                }
                            }
                            if (continuous)
                            {
                                setup.DeltaAngle = CI.Mathematics.Conversions.DegreesToRadians(1.0);
                                setup.MaxLength = 0.1;
                            }
                            else
                            {
                                setup.DeltaAngle = project.PrestressSetup.MaxAngleChange;
                                setup.MaxLength = 0.3;
                            }
                            provider.CalculateShorttermLosses(t as ITendonCalculationData, pretensionedData, setup, ref tendonResult);
                            tendonResult.ClearEquivalentLoad();
                            // Load spacing is 0.05 for continuous runs and EqLoadMaxDistance
                            // otherwise.
                            elc.Calculate(tendonResult, continuous ? 0.05 : EqLoadMaxDistance, false);
                            tRess.Add(tendonResult);
                        }

                        tResult.ClearEquivalentLoad();
                        var loadFactory = new GALVENO.StructModel.Loading.LoadingItemFactoryEC(null);
                        foreach (var tRes in tRess)
                        {
                            // The first member's equivalent load becomes the group load, and the
                            // line and point loads of each further member are merged into it with
                            // factor 1 on both sides. Three tendons therefore give the first
                            // tendon's load followed by two merges.
                            if (tResult.EquivalentLoad == null)
                            {
                                tResult.EquivalentLoad = tRes.EquivalentLoad;
                            }
                            else
                            {
                                // Both merge results are turned into lists with ToList before they
                                // are stored back into the group load.
                                var newLoadOnLine = GALVENO.StructModel.Loading.LoadExtension.MergeLoadsOnLine(tResult.EquivalentLoad.LoadsOnLine, 1
                                      , tRes.EquivalentLoad.LoadsOnLine, 1, loadFactory);
                                var newLoadInPoint = GALVENO.StructModel.Loading.LoadExtension.MergeLoadsInPoint(tResult.EquivalentLoad.LoadsInPoint, 1
                                  , tRes.EquivalentLoad.LoadsInPoint, 1, loadFactory);

                                tResult.EquivalentLoad.LoadsOnLine = newLoadOnLine.ToList();
                                tResult.EquivalentLoad.LoadsInPoint = newLoadInPoint.ToList();
                            }
                        }
                    }
                    else
                        elc.Calculate(tResult, continuous ? 0.05 : EqLoadMaxDistance, false);
                }
            }
            // A null tendon yields null here.
            return tResult;

        }

        /// <summary>
        /// Clears the specified tendon results of equivalent load and short term losses.
        /// </summary>
        /// <param name="tendon">tendon</param>
        public void ClearResult(ITendon tendon)
        {
            // Clear keeps the entries in both dictionaries, so later calls reuse the same result
            // objects and recompute into them.
            var res = OpenResult(tendon, false);
            if (res != null)
                res.Clear();

            res = OpenResult(tendon, true);
            if (res != null)
                res.Clear();

        }

        /// <summary>
        /// Clear results for whole result collection.
        /// </summary>
        public void ClearAllResult()
        {
            // Does the same as ClearResult, but for every cached entry of both kinds.
            foreach (var v in results.Values)
                v.Clear();
            foreach (var v in results2.Values)
                v.Clear();
        }
        #endregion

        #region helper methods

        /// <summary>
        /// Clears the specified tendon results of equivalent loads.
        /// </summary>
        /// <param name="tendon">tendon</param>
        public void ClearEquivalentLoad(ITendon tendon)
        {
            // Drops only the equivalent load of both entries and leaves the losses in place, so
            // GetResult recomputes just the load.
            var res = OpenResult(tendon, false);
            if (res != null)
                res.ClearEquivalentLoad();

            res = OpenResult(tendon, true);
            if (res != null)
                res.ClearEquivalentLoad();

        }
        /// <summary>
        /// Returns results for the whole curve by the specified tendon. Otherwise returns null.
        /// </summary>
        /// <param name="tendon">tendon</param>
        /// <param name="continuous">TRUE for continuous run of tendon Curve</param>
        private ITendonResult OpenResult(ITendon tendon, bool continuous)
        {
            if (tendon == null)
                return null;
            ITendonResult tResult;
            if (continuous)
            {
                // Looks in only the dictionary selected by continuous; null means there is no
                // entry in that one.
                if (results2.TryGetValue(tendon, out tResult))
                    return tResult;
            }
            else
            {
                if (results.TryGetValue(tendon, out tResult))
                    return tResult;
            }
            return null;
        }
        /// <summary>
        /// Returns results for the whole curve by the specified tendon, created if missing. Returns null for no tendon.
        /// </summary>
        /// <param name="tendon">tendon</param>
        /// <param name="concrSetup">concrete setup</param>
        /// <param name="continuous">TRUE for continuous run of tendon Curve</param>
        private ITendonResult CreateResult(ITendon tendon, GALVENO.Services.Setup.ICalculationSetup concrSetup, bool continuous)
        {
            if (tendon == null)
                return null;
            ITendonResult tResult = OpenResult(tendon, continuous);
            if (tResult == null)
            {
                // A missing entry is created by the provider and stored in the dictionary that
                // matches continuous.
                tResult = provider.CreateTendonResultObject(tendon);
                if (continuous)
                    results2.Add(tendon, tResult);
                else
                    results.Add(tendon, tResult);
            }

            // Every call hands its concrSetup to the result, whether cached or new, including the
            // default null.
            tResult.SetConcreteSetup(concrSetup);
            return tResult;
        }

        /// <summary>
        /// Clears the equivalent loads for all results.
        /// </summary>
        private void ClearEquivalentLoads()
        {
            foreach (var v in results.Values)
                v.ClearEquivalentLoad();
            foreach (var v in results2.Values)
                v.ClearEquivalentLoad();
        }
        #endregion
    }
}
