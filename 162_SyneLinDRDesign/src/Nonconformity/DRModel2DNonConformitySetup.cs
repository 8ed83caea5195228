/*
 * Keeps a set of excluded purpose Guids and answers whether a purpose, an issue or a nonconformity
 * is excluded. Each of the three IsExcludedIssue overloads turns its argument into a Guid and
 * looks it up in that one set. NonconformityFilter exposes the issue check as a predicate, and
 * subclasses fill the set through AddExcludedIssue. Setup fills the inherited issue catalogue on
 * its first use and then hands this setup to a new DRModel2DNonConformities register.
 */
using GALVENO.Services.NonConformity;
using Singletons;
using System;
using System.Collections.Generic;
using SyneLin.DRDesign.Nonconformity.Issues;
using System.Linq;

namespace SyneLin.DRDesign.Nonconformity
{
    public partial class DRModel2DNonConformitySetup : NonConformitySetup
    {
        /// <summary>
        /// Starts empty, so every IsExcludedIssue call returns false until AddExcludedIssue has
        /// been called; the HashSet gives fast lookups and drops duplicates.
        /// </summary>
        private HashSet<Guid> _excludedIssueGuids = new HashSet<Guid>();

        public bool IsExcludedIssue(Guid purpose)
        {
            return _excludedIssueGuids.Contains(purpose);
        }

        public bool IsExcludedIssue(INonConformityIssue issue)
        {
            // The issue is reduced to a Guid in two steps: SharedSlot091 yields a value that
            // GuidFromName turns into a Guid. The issue is excluded only when that derived Guid
            // was added to the set.
            return IsExcludedIssue(GuidFromName.Invoke(SharedSlot091.Invoke(issue)));
        }

        public bool IsExcludedIssue(INonConformity nonconformity)
        {
            // A nonconformity is reduced to a Guid by SingletonHolder0752 and then checked against
            // the same set as a purpose Guid.
            return IsExcludedIssue(SingletonHolder0752.Invoke(nonconformity));
        }

        /// <summary>
        /// True when the setup excludes the issue, so that the model's nonconformities do not keep
        /// it.
        /// </summary>
        public bool NonconformityFilter(INonConformityIssue issue)
        {
            // Returns the same result as IsExcludedIssue(issue), so any change to that overload
            // also changes this filter.
            return IsExcludedIssue(issue);
        }

        /// <summary>
        /// Adds a purpose to the excluded set; adding one twice keeps it once.
        /// </summary>
        protected void AddExcludedIssue(Guid purpose)
        {
            // HashSet.Add returns false for a Guid already present, and that result is ignored
            // here.
            _excludedIssueGuids.Add(purpose);
        }

        /// <summary>
        /// Gets a new, empty register of the model's nonconformities kept under this setup. The
        /// first call enters the issue kinds of the DR model into the setup's catalogue, so that
        /// the register can create an issue from its type or purpose.
        /// </summary>
        public DRModel2DNonConformities Setup()
        {
            // The catalogue is filled only while it is empty, so repeated calls add no duplicates.
            // If any issue is already in it, none of the kinds below is added, and the catalogue
            // is not topped up.
            if (!this.Issues.Any())
            {
                // The 44 issue kinds enter the catalogue in the order listed here, each as a new
                // instance.
                this.AddNonConformityIssue(new IssueCalcCaseNoImpulses());
                this.AddNonConformityIssue(new IssueCalcCaseNoPhysicalParameters());
                this.AddNonConformityIssue(new IssueConcreteMaterialFcd());
                this.AddNonConformityIssue(new IssueConcreteMaterialLxValues());
                this.AddNonConformityIssue(new IssueConcreteMaterialStrainValues());
                this.AddNonConformityIssue(new IssueConstructionStages());
                this.AddNonConformityIssue(new IssueDiagramInclinedBranch());
                this.AddNonConformityIssue(new IssueExcessiveTensileStrain());
                this.AddNonConformityIssue(new IssueFixingDeviceWithoutReinforcement());
                this.AddNonConformityIssue(new IssueLoadNotSupportedLoadCaseImport());
                this.AddNonConformityIssue(new IssueMaterialDiagramFunction());
                this.AddNonConformityIssue(new IssueMaterialDiagramPoints());
                this.AddNonConformityIssue(new IssueMaterialDiagramZeroPoint());
                this.AddNonConformityIssue(new IssueMaterialNoDiagram());
                this.AddNonConformityIssue(new IssueMesherTopologyError());
                this.AddNonConformityIssue(new IssueNoEquilibriumInternalForces());
                this.AddNonConformityIssue(new IssueNoEquilibriumInternalForcesInFrameJoint());
                this.AddNonConformityIssue(new IssueNoEquilibriumInternalForcesInFrameJointWarning());
                this.AddNonConformityIssue(new IssueNoEquilibriumInternalForcesWarning());
                this.AddNonConformityIssue(new IssueNoGeometry());
                this.AddNonConformityIssue(new IssueNoMaterial());
                this.AddNonConformityIssue(new IssueNoPoint());
                this.AddNonConformityIssue(new IssueOpeningOutsideModel());
                this.AddNonConformityIssue(new IssueOptimizationNoReinforcement());
                this.AddNonConformityIssue(new IssuePrestressDiagramInclinedBranch());
                this.AddNonConformityIssue(new IssuePrestressLicenseNotAvailable());
                this.AddNonConformityIssue(new IssueReinforcementContinuousEndOpeningIntersection());
                this.AddNonConformityIssue(new IssueReinforcementDiameter());
                this.AddNonConformityIssue(new IssueReinforcementLengthLessMinimum());
                this.AddNonConformityIssue(new IssueReinforcementNumber());
                this.AddNonConformityIssue(new IssueReinforcementShapeOutModel());
                this.AddNonConformityIssue(new IssueSolverConvergenceError());
                this.AddNonConformityIssue(new IssueSolverInternalError());
                this.AddNonConformityIssue(new IssueSolverOptimizationFailed());
                this.AddNonConformityIssue(new IssueSolverOptimizationFailedToSatisfyMaxDisplacement());
                this.AddNonConformityIssue(new IssueSolverOptimizationFailedToSatisfyYieldStress());
                this.AddNonConformityIssue(new IssueSolverSol207MaxIter());
                this.AddNonConformityIssue(new IssueSolverUCritConcreteTensionError());
                this.AddNonConformityIssue(new IssueSolverUCritError());
                this.AddNonConformityIssue(new IssueSolverUnableApplyFullLoad());
                this.AddNonConformityIssue(new IssueStrengthReductionFactorIncluded());
                this.AddNonConformityIssue(new IssueTendonBeginPlateGeomError());
                this.AddNonConformityIssue(new IssueTendonEndPlateGeomError());
                this.AddNonConformityIssue(new IssueTransverseReinforcement());
            }
            // Each call returns a new register, and registers from separate calls all receive this
            // same setup with its catalogue and exclusions.
            return new DRModel2DNonConformities(this);
        }
    }
}
