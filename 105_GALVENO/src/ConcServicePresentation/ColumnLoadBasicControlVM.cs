/*
 * Supplies the rows of a column's section-forces grid. The constructor wraps ten InputLoad entries
 * of the section's loading in ColumnLoadVM objects that all share one InputLoads. These are begin
 * and end for the fundamental, accidental, fatigue, fatigue-cyclic and fire combinations. Loads
 * picks which to show from the design code and the project's fatigue and fire checks. Edit,
 * BeginMultiEdit and EndMultiEdit, driven by the control's grid events, decide when that
 * InputLoads raises its change notification.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using CI.Geometry2D;
using CI.Math;
using CI.ProjectData;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// A view model for data grid forces in the section.
    /// </summary>
    public class ColumnLoadBasicControlVM
    {
        private ISingleCheckSection selectedSingleCheckSection;

        /// <summary>
        /// Shared by every ColumnLoadVM built below; its change notification is what Edit and
        /// EndMultiEdit raise.
        /// </summary>
        private InputLoads loads;

        private SingleCheckViewModel viewModel;

        /// <summary>
        /// False between BeginMultiEdit and EndMultiEdit, so single edits do not notify during a
        /// multi-edit.
        /// </summary>
        private bool canDeleteResults;

        // fundamental combination:
        private ColumnLoadVM fundamentalBegin;
        private ColumnLoadVM fundamentalEnd;

        // accidental combination:
        private ColumnLoadVM accidentalBegin;
        private ColumnLoadVM accidentalEnd;

        // fatigue combination
        private ColumnLoadVM fatigueBegin;
        private ColumnLoadVM fatigueEnd;

        private ColumnLoadVM fatigueCyclicBegin;
        private ColumnLoadVM fatigueCyclicEnd;

        // fire resistance combination
        private ColumnLoadVM fireResistanceBegin;
        private ColumnLoadVM fireResistanceEnd;

        /// <summary>
        /// Initializes a new instance of the ColumnLoadBasicControlVM
        /// </summary>
        public ColumnLoadBasicControlVM(ISingleCheckSection selectedSingleCheckSection, SingleCheckViewModel viewModel)
        {
            this.selectedSingleCheckSection = selectedSingleCheckSection;
            // The section must be a StandardSectionExtreme; the direct cast throws
            // InvalidCastException for any other kind.
            this.loads = ((StandardSectionExtreme)selectedSingleCheckSection).LoadingInSection;
            this.viewModel = viewModel;

            this.canDeleteResults = true;

            // Each row wraps the InputLoad chosen by combination and load type, so grid edits
            // write into the section's loading.
            this.fundamentalBegin = new ColumnLoadVM(this.loads, GALVENO.Analysis.CombinationType.Fundamental, GALVENO.Analysis.LoadType.Begin);
            this.fundamentalEnd = new ColumnLoadVM(this.loads, GALVENO.Analysis.CombinationType.Fundamental, GALVENO.Analysis.LoadType.End);

            this.accidentalBegin = new ColumnLoadVM(this.loads, GALVENO.Analysis.CombinationType.Accidental, GALVENO.Analysis.LoadType.Begin);
            this.accidentalEnd = new ColumnLoadVM(this.loads, GALVENO.Analysis.CombinationType.Accidental, GALVENO.Analysis.LoadType.End);

            this.fatigueBegin = new ColumnLoadVM(this.loads, GALVENO.Analysis.CombinationType.Fatigue, GALVENO.Analysis.LoadType.Begin);
            this.fatigueEnd = new ColumnLoadVM(this.loads, GALVENO.Analysis.CombinationType.Fatigue, GALVENO.Analysis.LoadType.End);

            this.fatigueCyclicBegin = new ColumnLoadVM(this.loads, GALVENO.Analysis.CombinationType.FatigueCyclic, GALVENO.Analysis.LoadType.Begin);
            this.fatigueCyclicEnd = new ColumnLoadVM(this.loads, GALVENO.Analysis.CombinationType.FatigueCyclic, GALVENO.Analysis.LoadType.End);

            this.fireResistanceBegin = new ColumnLoadVM(this.loads, GALVENO.Analysis.CombinationType.FireResistance, GALVENO.Analysis.LoadType.Begin);
            this.fireResistanceEnd = new ColumnLoadVM(this.loads, GALVENO.Analysis.CombinationType.FireResistance, GALVENO.Analysis.LoadType.End);
        }

        /// <summary>
        /// Gets the reinforced section
        /// </summary>
        public IReinforcedSection ReinfSection
        {
            get { return selectedSingleCheckSection.ReinfSection; }
        }

        /// <summary>
        /// Result presentation settings of the current project, read on each access.
        /// </summary>
        public SetupPresenter SetupPresenter
        {
            get { return viewModel.Project.ResultPresentationSetting; }
        }

        /// <summary>
        /// Gets whether enable to persent force table
        /// </summary>
        public bool EnableForceTable
        {
            get { return this.viewModel.IsStandAloneRCS; }
        }

        /// <summary>
        /// Gets the type of concrete member
        /// </summary>
        public MemberType MemberType
        {
            // Reads the member's concrete data on each access; the attribute must be present, as
            // the result is dereferenced directly.
            get { return ((IMemberAttributes)this.selectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>().MemberType; }
        }

        /// <summary>
        /// Gets the loads; the resul is used as datasource for data grid.
        /// </summary>
        public object[] Loads
        {
            get
            {
                List<ColumnLoadVM> loads = new List<ColumnLoadVM>();                

                // Only Ec2 projects get rows; any other code returns an empty array.
                if (this.viewModel.Project.ProjectData.Code == CountryCode.Ec2)
                {
					// Fundamental and accidental pairs are always shown for Ec2. Fatigue adds four
					// rows and fire adds two, so with both checks on the grid has ten rows in this
					// order.
					loads.Add(this.fundamentalBegin);
                    loads.Add(this.fundamentalEnd);
                    loads.Add(this.accidentalBegin);
                    loads.Add(this.accidentalEnd);

                    IProjectDataEc projectEc = this.viewModel.Project.ProjectData.CodeDependentData as IProjectDataEc;
                    IProjectData projectData = this.viewModel.Project.ProjectData;

                    // Fatigue comes from the Ec-specific data and fire from the general project
                    // data; a null for either skips its rows.
                    if (projectEc != null && projectEc.FatigueCheck)
                    {
                        loads.Add(this.fatigueBegin);
                        loads.Add(this.fatigueEnd);
                        loads.Add(this.fatigueCyclicBegin);
                        loads.Add(this.fatigueCyclicEnd);
                    }
                    if (projectData != null && projectData.FireResistanceCheck)
                    {
                        loads.Add(this.fireResistanceBegin);
                        loads.Add(this.fireResistanceEnd);
                    }
                }
            

                // A new array is built on every read, so it reflects the project checks at that
                // moment.
                var objects = from list in loads select list as object;
                
                return objects.ToArray();
            }
        }

        /// <summary>
        /// Raises the loads notification for a single edit unless a multi-edit is in progress.
        /// </summary>
        internal void Edit()
        {
            if (this.canDeleteResults)
            {
                this.loads.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Opens a multi-edit; Edit calls until EndMultiEdit raise nothing.
        /// </summary>
        internal void BeginMultiEdit()
        {
            this.canDeleteResults = false;
        }

        /// <summary>
        /// Closes a multi-edit with a single notification covering all of its edits.
        /// </summary>
        internal void EndMultiEdit()
        {
            this.canDeleteResults = true;
            this.loads.NotifyPropertyChanged();
        }
    }
}
