/*
 * Computes constant bending-stiffness zones for one concrete check member by building a
 * single-check section project from the service input, running it through the derived class's
 * CalculateRcsProject, and reading the stiffness results back. CalculateStandard does this once.
 * CalculateStaged does it twice: first with long-term losses and creep time applied, then with
 * active load-case coefficients zeroed and the initial moment time as the load start. Both hand
 * the collected results to PrepareStiffnessResults and clear project data afterwards.
 * SaveStiffnessesToStorage turns the collected zones into 1D results in the service storage and
 * records non-conformities where stiffness is missing or zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using GALVENO;
using GALVENO.Analysis;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using CI.DataModel;
using CI.ServiceTypes.Concrete;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity.Concrete;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Loading;

namespace SyneLin.Services.Concrete.ServiceOne
{
    /// <summary>
    /// Base class for stiffness calculation
    /// </summary>
    [Guid("493019DA-EE0D-4D58-9F6B-973AEE3F1124")]
    public abstract partial class StiffnessCalculatorBase : IStiffnessCalculator
    {
        /// <summary>
        /// Status handed in by the derived class's constructor; this base only stores it and
        /// exposes it through CalulationStatus.
        /// </summary>
        private GALVENO.ServiceTypes.CalculationControl.ICalculationStatus calulationStatus;

        /// <summary>
        /// Creates the calculator
        /// </summary>
        /// <param name="calulationStatus"></param>
        protected StiffnessCalculatorBase(GALVENO.ServiceTypes.CalculationControl.ICalculationStatus calulationStatus)
        {
            this.calulationStatus = calulationStatus;
        }

        /// <summary>
        /// For every member × combination pair, looks up the matching stiffness entry and writes
        /// one 1D result holding two constant-stiffness points per zone. The GUID passed to
        /// CreateResult1D comes from the class's Guid attribute, so changing that attribute changes
        /// the id the results are tagged with.
        /// </summary>
        protected static void SaveStiffnessesToStorage(IInputParamStiffnesses param, IServiceInputParam serviceInputParam,
            List<IMemberStiffnessesDm> stiffnessResults, List<CheckMember.IDesignMember> members, List<CombiDescription> combinations)
        {
            var nonConformityCreated = false;
            foreach (var member in members)
            {
                foreach (var combination in combinations)
                {
                    // A fresh result is created per pair, and each pair's result is added to
                    // storage even when no zones exist.
                    var result1D = ServiceExtensions.CreateResult1D(member, combination, typeof(StiffnessCalculatorBase).GUID);
                    var zeroStiffness = false;
                    // The lookup compares member and combination by reference, so stiffnessResults
                    // must hold the same instances as members and combinations.
                    var constantStiffnesses = stiffnessResults.Find(c => c.Member == member && c.Comb == combination);

                    // The loop is driven by the positive-zone count, and the negative and
                    // crack-position lists are read at the same index. Both must therefore be at
                    // least as long as the positive list.
                    for (var i = 0; i < constantStiffnesses.ConstantStiffnessPositiveZones.Count; i++)
                    {
                        var zonePos = constantStiffnesses.ConstantStiffnessPositiveZones[i];
                        var zoneNeg = constantStiffnesses.ConstantStiffnessNegativeZones[i];
                        var zoneEI = constantStiffnesses.ConstantStiffnessCrackPositionZones[i];

                        // A zone with no section stiffness falls back to a new default
                        // SectStiffnesses, so the zero check and result creation still get a
                        // value.
                        var sectStiffnessPos = zonePos.SectionStiffness ?? new SectStiffnesses();
                        var sectStiffnessNeg = zoneNeg.SectionStiffness ?? new SectStiffnesses();
                        var sectStiffnessCrackedPosition = zoneEI.SectionStiffness ?? new SectStiffnesses();
                        // If any of the three stiffnesses is zero within 1e-6, the pair is
                        // flagged, and a non-conformity is raised after the loop.
                        if (sectStiffnessPos.IsZero(1e-6) || sectStiffnessNeg.IsZero(1e-6) || sectStiffnessCrackedPosition.IsZero(1e-6))
                        {
                            zeroStiffness = true;
                        }

                        // Each zone becomes two points, one 1e-6 inside its start and one 1e-6
                        // inside its end, so the value is constant across the zone. The points of
                        // adjacent zones also stay distinct. Example: a zone from 2.0 to 5.0 gives
                        // points near 2.000001 and 4.999999.
                        var rsPos = ServiceExtensions.CreateConstantStiffness(zonePos.AbsPosition + 1e-6f, sectStiffnessPos, sectStiffnessNeg, sectStiffnessCrackedPosition, zoneNeg.Position);
                        result1D.AddResult(rsPos);

                        var rsNeg = ServiceExtensions.CreateConstantStiffness(zonePos.AbsEndPosition - 1e-6f, sectStiffnessPos, sectStiffnessNeg, sectStiffnessCrackedPosition, zoneNeg.Position);
                        result1D.AddResult(rsNeg);
                    }

                    // A pair with no zones at all, or with any zero-stiffness zone, is reported as
                    // StiffnessesNotCalculated against both the member and the combination.
                    // Nothing is reported when the builder is null.
                    if ((constantStiffnesses.ConstantStiffnessPositiveZones.Count == 0 || zeroStiffness) && param.NonConformityBuilder != null)
                    {
                        var deflectionBuilder = param.NonConformityBuilder;
                        var nonConformity = typeof(StiffnessesNotCalculated).GUID;
                        var elements = new List<IModelItem>();
                        elements.Add(member);
                        elements.Add(combination);

                        deflectionBuilder.AddNonConformity(nonConformity, elements);
                    }

                    // The flag is set for every processed pair, whatever the zone outcome, so the
                    // generator is cleared whenever at least one member and one combination were
                    // iterated.
                    nonConformityCreated = true;

                    serviceInputParam.ServiceContainerStorage.AddResult(result1D);
                }
            }

            if (nonConformityCreated)
            {
                // Runs once, after all results have been added.
                serviceInputParam.ServiceContainerStorage.ClearResultFactoryGenerator();
            }
        }

        /// <summary>
        /// Pairs a tendon with a list of stress pairs; LoadCaseLongTermLosses weights these pairs
        /// by the tendon's area.
        /// </summary>
        private class TendonLongTermLosses
        {
            public TendonLongTermLosses(ITendonBar tendon)
            {
                this.Tendon = tendon;
                this.Stresses = new List<Tuple<double, double>>();
            }

            public ITendonBar Tendon { get; private set; }
            public IList<Tuple<double, double>> Stresses { get; private set; }
        }

        /// <summary>
        /// Gathers tendon stress pairs for one load case so that a single area-weighted loss ratio
        /// can be derived for it.
        /// </summary>
        private class LoadCaseLongTermLosses
        {
            public LoadCaseLongTermLosses(ILoadCase loadCase)
            {
                this.LoadCase = loadCase;
                this.TendonLosses = new List<TendonLongTermLosses>();
            }

            public ILoadCase LoadCase { get; private set; }
            public IList<TendonLongTermLosses> TendonLosses { get; private set; }

            public double GetLongTermLossesCoefficient()
            {
                // Numerator is Σ(Item1 × tendon area) and denominator is Σ(Item2 × tendon area)
                // over all tendons and their stress pairs. Example: one tendon of area 0.001 with
                // pairs (900, 1000) and (800, 1000) gives 1.7 / 2.0 = 0.85.
                var sumEffects = this.TendonLosses.Sum(c => c.Stresses.Sum(d => d.Item1 * c.Tendon.Area));
                var sum = this.TendonLosses.Sum(c => c.Stresses.Sum(d => d.Item2 * c.Tendon.Area));
                // A denominator at or below zero (tolerance 1e-9), including a load case with no
                // tendons or no stresses, gives a neutral coefficient of 1 instead of dividing.
                if (!sum.IsSmallerOrEqualToZero(1e-9))
                {
                    return sumEffects/sum;
                }

                return 1;
            }
        }

        /// <summary>
        /// Gets or sets calculation status
        /// </summary>
        protected GALVENO.ServiceTypes.CalculationControl.ICalculationStatus CalulationStatus
        {
            get { return this.calulationStatus; }
            set { this.calulationStatus = value; }
        }

        /// <summary>
        /// Returns combinations from service input
        /// </summary>
        /// <param name="combinations"></param>
        /// <param name="lf"></param>
        /// <returns></returns>
        public abstract IList<GALVENO.ServiceTypes.Concrete.IStiffnessCombiResult> BuildCombinations(
            IEnumerable<CombiDescription> combinations, GALVENO.StructModel.Loading.ILoadingItemFactory lf);

        /// <summary>
        /// Gets limit values of deflection
        /// </summary>
        /// <param name="serviceInputParam"></param>
        /// <param name="deflectionType"></param>
        /// <param name="relLimDefl"></param>
        /// <param name="absLimDefl"></param>
        public abstract void GetLimitDeflections(GALVENO.Services.Common.IServiceInputParam serviceInputParam,
            ResultDeflectionType deflectionType, out double relLimDefl, out double absLimDefl);

        /// <summary>
        /// Gets reduction coefficient
        /// </summary>
        /// <param name="loadCase"></param>
        /// <returns></returns>
        public abstract double GetReductionCoeff(ILoadCase loadCase);

        /// <summary>
        /// Checks if load case has reduction coeff
        /// </summary>
        /// <param name="loadCase"></param>
        /// <returns></returns>
        public abstract bool IsLoadCaseWithReductionCoeff(ILoadCase loadCase);

        /// <summary>
        /// Gets concrete setup
        /// </summary>
        /// <param name="containerStorage"></param>
        /// <returns></returns>
        protected internal abstract ICalculationSetup GetConcreteSetup(IContainerStorage containerStorage);

        /// <summary>
        /// Calculates service point project. Stiffness results are convert in overridden method to airs format
        /// </summary>
        protected internal abstract void CalculateRcsProject(SingleCheckProject rcsProject);

        /// <summary>
        /// Prepares stiffness results and save to resultSS and resultLS.
        /// </summary>
        /// <param name="serviceInputParam"></param>
        /// <param name="param"></param>
        /// <param name="chm"></param>
        /// <param name="resultSS"></param>
        /// <param name="resultLS"></param>
        /// <param name="stiffnessResults"></param>
        protected internal abstract void PrepareStiffnessResults(
            GALVENO.Services.Common.IServiceInputParam serviceInputParam,
            IInputParamStiffnesses param, GALVENO.StructModel.Structure.ICheckMember1D chm,
            IDictionary<GALVENO.ServiceTypes.Concrete.IStiffnessCombiExtreme, System.Tuple<ConstantStiffnessZone, ConstantStiffnessZone, ConstantStiffnessZone>> resultSS,
            IDictionary<GALVENO.ServiceTypes.Concrete.IStiffnessCombiExtreme, System.Tuple<ConstantStiffnessZone, ConstantStiffnessZone, ConstantStiffnessZone>> resultLS,
            List<IMemberStiffnessesDm> stiffnessResults);

        /// <summary>
        /// Reads stiffnesses results from InputParamSS to resultDm
        /// </summary>
        protected internal abstract IDictionary<GALVENO.ServiceTypes.Concrete.IStiffnessCombiExtreme, Tuple<ConstantStiffnessZone, ConstantStiffnessZone, ConstantStiffnessZone>> ReadProjectStiffnessResults(GALVENO.Services.Common.IServiceInputParam serviceInputParam,
            IInputParamStiffnesses param, GALVENO.StructModel.Structure.ICheckMember1D chm, SingleCheckProject rcsProject, List<IMemberStiffnessesDm> stiffnessResults);

        /// <summary>
        /// Calculates standard stiffness calculation. There is not intial moment in calculation.
        /// </summary>
        /// <param name="serviceInputParam"></param>
        /// <param name="param"></param>
        /// <param name="systemLengthProvider"></param>
        /// <param name="progress"></param>
        public IEnumerable<IMemberStiffnessesDm> CalculateStandard(GALVENO.Services.Common.IServiceInputParam serviceInputParam, IInputParamStiffnesses param,
            GALVENO.Services.Common.ServiceOne.ISystemLengthProvider systemLengthProvider, Action<double, string> progress)
        {
            // Filled both by ReadProjectStiffnessResults and by PrepareStiffnessResults, which
            // receive this same list.
            var stiffnessResults = new List<IMemberStiffnessesDm>();
            // Only the first service item is used. If it is not an ICheckMember1D, an empty list
            // is returned without building a project.
            var chm = serviceInputParam.GetAllItems().FirstOrDefault() as GALVENO.StructModel.Structure.ICheckMember1D;
            if (chm == null)
            {
                return stiffnessResults;
            }

            // Progress is reported from 0.2 up to 0.5 in this method.
            this.DoProgress(0.2, progress);

            IDictionary<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection, IDictionary<ITendonBar, GALVENO.Concrete.SingleCheckProject.Builder.RcsSectionBuilder.ITendonPosition>> tendonMap;
            // A null project means either creation failed or there are no internal forces and
            // non-conformities were already recorded; both end with an empty result.
            var rcsProject = this.PrepareRcsProject(serviceInputParam, param, systemLengthProvider, out tendonMap);
            if (rcsProject == null)
            {
                return stiffnessResults;
            }

            this.DoProgress(0.3, progress);

            // The derived class must compute the project before its results can be read.
            this.CalculateRcsProject(rcsProject);

            //calculate base combinations
            this.DoProgress(0.4, progress);
            var resultSS = this.ReadProjectStiffnessResults(serviceInputParam, param, chm, rcsProject, stiffnessResults);
            // Only single-pass results exist here, so null is passed for the second result
            // dictionary.
            this.PrepareStiffnessResults(serviceInputParam, param, chm, resultSS, null, stiffnessResults);

            // Project data is cleared after the results have been read, because clearing empties
            // the section container.
            this.ClearRcsData(rcsProject);
            this.DoProgress(0.5, progress);

            return stiffnessResults;
        }

        /// <summary>
        /// Calculates stiffness, including intial moment condition
        /// </summary>
        /// <param name="serviceInputParam"></param>
        /// <param name="param"></param>
        /// <param name="systemLengthProvider"></param>
        /// <param name="progress"></param>
        public IEnumerable<IMemberStiffnessesDm> CalculateStaged(GALVENO.Services.Common.IServiceInputParam serviceInputParam, IInputParamStiffnesses param,
            GALVENO.Services.Common.ServiceOne.ISystemLengthProvider systemLengthProvider, Action<double, string> progress)
        {
            // Same entry checks as CalculateStandard; the steps below then run two projects in a
            // fixed order.
            var stiffnessResults = new List<IMemberStiffnessesDm>();
            var chm = serviceInputParam.GetAllItems().FirstOrDefault() as GALVENO.StructModel.Structure.ICheckMember1D;
            if (chm == null)
            {
                return stiffnessResults;
            }

            this.DoProgress(0.2, progress);

            IDictionary<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection, IDictionary<ITendonBar, GALVENO.Concrete.SingleCheckProject.Builder.RcsSectionBuilder.ITendonPosition>> tendonMap;
            var rcsProject = this.PrepareRcsProject(serviceInputParam, param, systemLengthProvider, out tendonMap);
            if (rcsProject == null)
            {
                return stiffnessResults;
            }
            // Long-term losses are applied to the first project's tendons through the tendon map
            // filled by PrepareRcsProject. ModifyRcsProject then receives a null start time, so
            // each section starts at the last point of its own time axis.
            this.ApplyLongTermLosses(rcsProject, tendonMap, param);
            this.ModifyRcsProject(rcsProject, param.CreepTime, null);

            //calculate base combinations
            this.DoProgress(0.25, progress);
            this.CalculateRcsProject(rcsProject);

            var resultSS = this.ReadProjectStiffnessResults(serviceInputParam, param, chm, rcsProject, stiffnessResults);
            this.DoProgress(0.3, progress);

            // Zeroes the coefficients of active load cases in param's combinations in place. It
            // must follow the first read and precede the second build, so only the second project
            // sees the reduced loads. The change stays in param after this method returns.
            ModifyCombinations(param);
            // The second project is rebuilt from the modified param. If no combination has any
            // rule left it returns null, and the first project is then returned uncleared with
            // whatever results were already collected.
            var rcsProject2 = this.PrepareRcsProject(serviceInputParam, param, systemLengthProvider, out tendonMap);
            if (rcsProject2 == null)
            {
                return stiffnessResults;
            }
            // The second pass uses InitialMomentTime as the load start instead of each section's
            // own time-axis end.
            this.ModifyRcsProject(rcsProject2, param.CreepTime, param.InitialMomentTime);
            this.DoProgress(0.35, progress);

            //calculate initial combinations
            this.CalculateRcsProject(rcsProject2);
            var resultLS = this.ReadProjectStiffnessResults(serviceInputParam, param, chm, rcsProject2, stiffnessResults);
            this.DoProgress(0.4, progress);

            // The second-pass results are passed in the first result position and the first-pass
            // results in the second.
            this.PrepareStiffnessResults(serviceInputParam, param, chm, resultLS, resultSS, stiffnessResults);
            this.DoProgress(0.45, progress);

            //clear structure
            this.ClearRcsData(rcsProject2);
            // Both projects are cleared only after PrepareStiffnessResults has consumed their
            // results.
            this.ClearRcsData(rcsProject);
            this.DoProgress(0.5, progress);

            return stiffnessResults;
        }

        /// <summary>
        /// Clears source concrete analysis data
        /// </summary>
        /// <param name="rcsProject"></param>
        protected void ClearRcsData(SingleCheckProject rcsProject)
        {
            // Empties the section container and unlocks it for modification, then empties the
            // container of every tapered reinforced section.
            var rcContainer = rcsProject.ContainerStorage.GetContainer<ISingleCheckSection>();
            rcContainer.ClearContainer();
            rcContainer.LockForModification(false);

            // Only ITaperedReinfSection items hold their own container to clear; other reinforced
            // sections are left as they are.
            foreach (var section in rcsProject.ContainerStorage.GetContainer<IReinforcedSection>().Items.Values.OfType<ITaperedReinfSection>())
            {
                section.ClearContainer();
            }
        }

        /// <summary>
        /// Prepares RCS project
        /// </summary>
        /// <param name="serviceInputParam"></param>
        /// <param name="param"></param>
        /// <param name="systemLengthProvider"></param>        
        protected SingleCheckProject PrepareRcsProject(GALVENO.Services.Common.IServiceInputParam serviceInputParam, IInputParamStiffnesses param, GALVENO.Services.Common.ServiceOne.ISystemLengthProvider systemLengthProvider,
            out IDictionary<ISingleCheckSection, IDictionary<ITendonBar, GALVENO.Concrete.SingleCheckProject.Builder.RcsSectionBuilder.ITendonPosition>> mapSectionTendons)
        {
            // A new tendon map is created on every call. CalculateStaged's second call therefore
            // replaces the first map it received.
            mapSectionTendons = new Dictionary<ISingleCheckSection, IDictionary<ITendonBar, GALVENO.Concrete.SingleCheckProject.Builder.RcsSectionBuilder.ITendonPosition>>();
            var rcSectionBuilderParam = new SectionBuilderParam();
            rcSectionBuilderParam.SystemLengthProvider = systemLengthProvider;
            
            // If the factory result is not a SingleCheckProject, the cast yields null and the
            // method returns null.
            var rcsProject = RcsProjectFactoryHelper.CreateRcsProject(serviceInputParam, rcSectionBuilderParam, param, mapSectionTendons) as SingleCheckProject;
            if (rcsProject == null)
            {
                return null;
            }

            // no internal force in the section -> do not calculate and create nonconformance
            if (!param.ConstantStiffnessZones.Any(c => c.StiffnessCombiResults.Any(d => d.CombiRule.Count > 0)) && param.NonConformityBuilder != null)
            {
                // Checked only when the builder is set. The guard treats a project with no
                // combination rules in any zone as having no internal force: it reports
                // non-conformities, clears the data and returns null. Without a builder, the
                // project is returned as usual.
                var member = serviceInputParam.GetAllItems().FirstOrDefault() as GALVENO.StructModel.Structure.ICompoundCheckMember1D;
                var constStiffnessZone = param.ConstantStiffnessZones.FirstOrDefault();
                if (constStiffnessZone != null && member != null)
                {
                    // Combinations are taken from the first zone only, and each one is reported
                    // against every part of the compound member. If the first item is not a
                    // compound member, nothing is reported, but the project is still cleared and
                    // null returned.
                    var combinations = constStiffnessZone.StiffnessCombiResults.Select(c => c.CombiDescription);
                    foreach (var combination in combinations)
                    {
                        foreach (var model in member.AllParts)
                        {
                            var deflectionBuilder = param.NonConformityBuilder;
                            var nonConformity = typeof(StiffnessesNotCalculated).GUID;
                            var elements = new List<IModelItem>();
                            elements.Add(model);
                            elements.Add(combination);

                            deflectionBuilder.AddNonConformity(nonConformity, elements);
                        }
                    }
                }

                this.ClearRcsData(rcsProject);
                return null;
            }
            return rcsProject;
        }

        /// <summary>
        /// Modify rcs project.
        /// </summary>
        /// <param name="rcsProjectTo"></param>
        /// <param name="creepTime"></param>
        /// <param name="timeFrom"></param>
        protected void ModifyRcsProject(SingleCheckProject rcsProjectTo, double creepTime, double? timeFrom)
        {
            // All project sections are selected before they are edited, and the same selection is
            // applied again after editing.
            var groupBefore = new SectionSelection(rcsProjectTo.Sections as IEnumerable<ISingleCheckSection>, null);
            rcsProjectTo.SetSectionSelection(groupBefore, null);
            var initialTimeFrom = timeFrom;

            // The foreach casts each item to StagedSection. Null entries are skipped, and any
            // other type would throw an InvalidCastException.
            foreach (StagedSection section in groupBefore.Sections)
            {
                if (section == null)
                {
                    continue;
                }

                timeFrom = initialTimeFrom;

                var timeTo = default(double?);

                var concreteMemberData = ((IMemberAttributes)section.Member).GetAttribute<IConcreteMemberData>();
                if (concreteMemberData != null)
                {
                    var timeAxisConcrete = concreteMemberData.GetConcreteTimeAxis(section.Reference);
                    if (timeAxisConcrete != null)
                    {
                        // The end time is the latest point on the section's concrete time axis.
                        // Example: points at 28, 365 and 10000 give timeTo = 10000, and with no
                        // given start, timeFrom = 10000 as well.
                        var time = timeAxisConcrete.TimePoints.Max(c => c.GetTime());
                        timeTo = time;

                        if (!timeFrom.HasValue)
                        {
                            // timeFrom is reset for each section, so every section uses the
                            // start derived from its own time axis.
                            timeFrom = time;
                        }
                    }
                }

                if (!timeFrom.HasValue)
                {
                    // When there is no usable time axis, both times fall back to 100 × 365 = 36500
                    // days.
                    timeFrom = (100 * 365d).AsDays();
                }

                if (!timeTo.HasValue)
                {
                    timeTo = (100 * 365d).AsDays();
                }

                // Configure section concrete data
                section.InputData.InitialDeterminationType = InitialDetermination.Delayed;
                // Prestress is entered without losses and analysed both with and without long-term
                // effects; the initial reinforcement state is ignored.
                section.InputData.PrestressInput = PrestressInputType.WithoutLosses;
                section.InputData.EffectType = CssEffectType.WithAndWithoutLongTermEffects;
                section.InputData.ReinfInitialState = ReinfInitialType.Ignore;

                // Configure time axis
                ModifyTimeAxis(section, creepTime);
                // Order within each section: creep time on the time axis, then components between
                // timeFrom and timeTo, then a prestress load, then every extreme's time set to
                // timeTo.
                ModifyAtComponents(section, timeFrom.Value, timeTo.Value, rcsProjectTo);
                ModifyPrestressLoads(section, timeFrom.Value, timeTo.Value);
                section.Extremes.ForEach(c => c.Time = timeTo.Value);
            }

            rcsProjectTo.SetSectionSelection(groupBefore, null);
        }

        /// <summary>
        /// Writes creepTime onto the section's concrete time axis. Sections without concrete member
        /// data or a time axis are left unchanged.
        /// </summary>
        private static void ModifyTimeAxis(StagedSection section, double creepTime)
        {
            var concreteMemberData = ((IMemberAttributes)section.Member).GetAttribute<IConcreteMemberData>();
            if (concreteMemberData == null)
            {
                return;
            }

            var timeAxisConcrete = concreteMemberData.GetConcreteTimeAxis(section.Reference);
            if (timeAxisConcrete == null)
            {
                return;
            }

            timeAxisConcrete.CreepTime = creepTime;
        }

        /// <summary>
        /// Replaces every load case of the section with a single characteristic prestress load. The
        /// load takes its value from the first extreme's physical tendon prestress.
        /// </summary>
        private static void ModifyPrestressLoads(StagedSection section, double timeFrom, double timeTo)
        {
            // Remove any existing load
            section.InputData.LoadCases.Clear();

            // Add load case at ss
            var ssExtreme = section.Extremes.FirstOrDefault() as StagedSectionExtreme;
            // Without a StagedSectionExtreme, the section keeps an empty load-case list.
            if (ssExtreme == null)
            {
                return;
            }

            // Despite the variable name, the load is created at timeTo.
            var loadTimeFrom = LoadCaseFactoryExt.CreateInputLoad(LoadType.Prestress, CombinationType.StructuralGroupCharacteristic, timeTo);
            loadTimeFrom.LoadValue = ssExtreme.PhysicalTendonPrestress.Load.LoadValue;
            section.InputData.LoadCases.Add(loadTimeFrom);
        }

        /// <summary>
        /// Applied to both Combination and CombiDescription of each stiffness result, so the two
        /// stay consistent for the second staged pass. Inactive load cases keep their coefficients.
        /// </summary>
        private static void ModifyCombinations(IInputParamStiffnesses param)
        {
            foreach (var constStiffnesZone in param.ConstantStiffnessZones)
            {
                foreach (var stiffnessCombiResult in constStiffnesZone.StiffnessCombiResults)
                {
                    for (int i = 0; i < stiffnessCombiResult.Combination.CombiRule.Count; i++)
                    {
                        var rule = stiffnessCombiResult.Combination.CombiRule[i];
                        if (rule.Lc.IsActive)
                        {
                            // set to zero
                            rule.LcCoeff = 0;
                        }
                    }

                    for (int i = 0; i < stiffnessCombiResult.CombiDescription.CombiRule.Count; i++)
                    {
                        var rule = stiffnessCombiResult.CombiDescription.CombiRule[i];
                        if (rule.Lc.IsActive)
                        {
                            // set to zero
                            rule.LcCoeff = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports progress
        /// </summary>
        /// <param name="percent"></param>
        /// <param name="progress"></param>
        protected void DoProgress(double percent, Action<double, string> progress)
        {
            // A null callback is allowed, and no message text is ever sent.
            progress?.Invoke(percent, null);
        }
    }
}
