/*
 * Builds the rows of a beam's load reduction and redistribution grid from the loads stored on a
 * single-check section. The constructor wraps each reduction and redistribution InputLoad of the
 * section in an InputLoadReductRedistValuesVM once. The Loads getter then picks which of those
 * wrappers to show, in a fixed order. It decides from the design code, the member's reduction
 * settings and the project's fatigue and fire checks. Grid edits write straight through the
 * wrappers into the section's loads, and Edit, BeginMultiEdit and EndMultiEdit use the shared
 * canDeleteResults flag to decide when the loads object raises its change notification.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using CI.Geometry2D;
using CI.Math;
using CI.ProjectData;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.Services.Setup;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Load and Redistribution view model for beams
    /// </summary>
    public class BeamLoadRedistReductControlVM
    {
        /// <summary>
        /// Section whose LoadingInSection supplies the wrapped loads and whose CheckMember supplies
        /// the reduction settings read in Loads.
        /// </summary>
        private ISingleCheckSection selectedSingleCheckSection;

        /// <summary>
        /// Source of the design code, the project data and the stand-alone flag behind
        /// EnableForceTable.
        /// </summary>
        private SingleCheckViewModel viewModel;

        /// <summary>
        /// The section's loading object, kept so Edit and EndMultiEdit can raise its change
        /// notification; it stays null when the section is neither a StandardSectionExtreme nor a
        /// StagedSectionExtreme.
        /// </summary>
        private ElementBase loads;

        /// <summary>
        /// True outside a multi-edit; BeginMultiEdit clears it so single-cell Edit calls stop
        /// notifying, and EndMultiEdit restores it and notifies once.
        /// </summary>
        private bool canDeleteResults;

        //fundamental reduction
        private InputLoadReductRedistValuesVM fundamentalRedistribution;
        /// <summary>
        /// Each wrapper field wraps the InputLoad of the same name on the section loads, so edits
        /// through it change the model directly; they are built once in the constructor and only
        /// filtered in Loads.
        /// </summary>
        private InputLoadReductRedistValuesVM fundamentalReduction;

        //accidental reduction
        private InputLoadReductRedistValuesVM accidentalRedistribution;
        private InputLoadReductRedistValuesVM accidentalReduction;

        //fatigue reduction
        private InputLoadReductRedistValuesVM fatigueRedistribution;
        private InputLoadReductRedistValuesVM fatigueReduction;
        
        //fatigueCyclic reduction
        private InputLoadReductRedistValuesVM fatigueCyclicRedistribution;
        private InputLoadReductRedistValuesVM fatigueCyclicReduction;
        
        //characteristic reduction
        private InputLoadReductRedistValuesVM characteristicReduction;

        //frequent reduction
        private InputLoadReductRedistValuesVM frequentReduction;

        //QuasiPermanent reduction
        private InputLoadReductRedistValuesVM quasiPermanentReduction;

        //fire resistance reduction
        private InputLoadReductRedistValuesVM fireResistanceRedistribution;
        private InputLoadReductRedistValuesVM fireResistanceReduction;        

        /// <summary>
        /// Initializes a new instance of the BeamLoadRedistReductControlVM
        /// </summary>
        public BeamLoadRedistReductControlVM(ISingleCheckSection selectedSingleCheckSection, SingleCheckViewModel viewModel)
        {
            this.selectedSingleCheckSection = selectedSingleCheckSection;
            this.viewModel = viewModel;
            this.canDeleteResults = true;
            // Both branches build the same thirteen wrappers and differ only in the loading type
            // they read; any other section kind leaves every wrapper and loads null.
            if (this.selectedSingleCheckSection is StandardSectionExtreme)
            {
                this.loads = ((StandardSectionExtreme)selectedSingleCheckSection).LoadingInSection;
                // LoadingInSection must be an InputLoads here; the as cast gives null otherwise,
                // and the property reads below then throw.
                InputLoads inputLoads = this.loads as InputLoads;

                //fundamental reduction
                this.fundamentalReduction = new InputLoadReductRedistValuesVM(inputLoads.FundamentalReduction);
                this.fundamentalRedistribution = new InputLoadReductRedistValuesVM(inputLoads.FundamentalRedistribution);

                //accidental reduction
                this.accidentalReduction = new InputLoadReductRedistValuesVM(inputLoads.AccidentalReduction);
                this.accidentalRedistribution = new InputLoadReductRedistValuesVM(inputLoads.AccidentalRedistribution);

                //fatigue reduction
                this.fatigueReduction = new InputLoadReductRedistValuesVM(inputLoads.FatigueReduction);
                this.fatigueRedistribution = new InputLoadReductRedistValuesVM(inputLoads.FatigueRedistribution);

                // fatigue cyclic reduction
                this.fatigueCyclicReduction = new InputLoadReductRedistValuesVM(inputLoads.FatigueCyclicReduction);
                this.fatigueCyclicRedistribution = new InputLoadReductRedistValuesVM(inputLoads.FatigueCyclicRedistribution);
                
                //characteristic reduction
                this.characteristicReduction = new InputLoadReductRedistValuesVM(inputLoads.CharacteristicReduction);

                //frequent reduction
                this.frequentReduction = new InputLoadReductRedistValuesVM(inputLoads.FrequentReduction);

                //Quasi - permanent reduction
                this.quasiPermanentReduction = new InputLoadReductRedistValuesVM(inputLoads.QuasiPermanentReduction);

                //fire resistance
                this.fireResistanceReduction = new InputLoadReductRedistValuesVM(inputLoads.FireResistanceReduction);
                this.fireResistanceRedistribution = new InputLoadReductRedistValuesVM(inputLoads.FireResistanceRedistribution);
            }
            else if (this.selectedSingleCheckSection is StagedSectionExtreme)
            {
                this.loads = ((StagedSectionExtreme)selectedSingleCheckSection).LoadingInSection;
                // Same thirteen wrappers as the standard branch, read from the staged section's
                // InputLoadsStagedSectionExtreme loading.
                InputLoadsStagedSectionExtreme inputLoadsStagedSectionExtreme = this.loads as InputLoadsStagedSectionExtreme;

                //fundamental reduction
                this.fundamentalReduction = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.FundamentalReduction);
                this.fundamentalRedistribution = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.FundamentalRedistribution);

                //accidental reduction
                this.accidentalReduction = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.AccidentalReduction);
                this.accidentalRedistribution = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.AccidentalRedistribution);

                //fatigue reduction
                this.fatigueReduction = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.FatigueReduction);
                this.fatigueRedistribution = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.FatigueRedistribution);

                // fatigue cyclic reduction
                this.fatigueCyclicReduction = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.FatigueCyclicReduction);
                this.fatigueCyclicRedistribution = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.FatigueCyclicRedistribution);

                //characteristic reduction
                this.characteristicReduction = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.CharacteristicReduction);

                //frequent reduction
                this.frequentReduction = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.FrequentReduction);

                //Quasi - permanent reduction
                this.quasiPermanentReduction = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.QuasiPermanentReduction);

                //fire resistance
                this.fireResistanceReduction = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.FireResistanceReduction);
                this.fireResistanceRedistribution = new InputLoadReductRedistValuesVM(inputLoadsStagedSectionExtreme.FireResistanceRedistribution);
            }
        }

        /// <summary>
        /// Gets whether enable to persent force table
        /// </summary>
        public bool EnableForceTable
        {
            // Read from the view model on each access, not cached.
            get { return this.viewModel.IsStandAloneRCS; }
        }

        /// <summary>
        /// Gets the loads; the resul is used as datasource for data grid.
        /// </summary>
        public object[] Loads
        {
            get
            {
                // Flags decided per design code below. They all start false, so a code other than
                // Ec2 or SIA, or a member without matching concrete data, yields an empty array.
                bool moment = false;
                bool redistribute = false;
                bool fatigue = false;
                bool linearMember = false;

                bool fireResistance = false;

                switch (this.viewModel.Project.ProjectData.Code)
                {
                    case CountryCode.Ec2:
                        // The attribute is cast with as, so a member whose concrete data is not
                        // the Ec2 kind leaves every flag false.
                        IConcreteMemberDataEc2 memberAttributes = ((IMemberAttributes)this.selectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2;
                        if (memberAttributes != null)
                        {
                            IReductionRedistributionDataEc2 reduction = memberAttributes.ReductionData;
                            // Reduction rows appear when either moment or shear force reduction is
                            // on; redistribution rows appear only when moment redistribution is
                            // on.
                            moment = reduction.MomentReduction || reduction.ShearForceReduction;
                            redistribute = reduction.MomentRedistribution;

                            // Fatigue and the annex come from the Ec-specific data, while the fire
                            // check comes from the general project data; a null for either skips
                            // its flag.
                            IProjectDataEc projectEc = this.viewModel.Project.ProjectData.CodeDependentData as IProjectDataEc;
                            IProjectData projectData = this.viewModel.Project.ProjectData;
                            
                            if (projectEc != null)
                            {
                                if (projectEc.FatigueCheck)
                                {
                                    fatigue = true;
                                }
                            }

                            // The frequent reduction row is shown when there is no national annex
                            // or the section is staged; a staged section sets it even when
                            // projectEc is null.
                            if ((projectEc != null && projectEc.AnnexCode == NationalAnnexCode.NoAnnex) || this.selectedSingleCheckSection is IStagedSection)
                            {
                                linearMember = true;
                            }

                            if (projectData != null)
                            {
                                if (projectData.FireResistanceCheck) 
                                {
                                    fireResistance = true;
                                }
                            }
                        }
                        break;
                    case CountryCode.SIA:
                        IConcreteMemberDataSIA memberValues = ((IMemberAttributes)this.selectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>() as IConcreteMemberDataSIA;
                        if (memberValues != null)
                        {
                            // SIA never sets fatigue or fireResistance, so only fundamental,
                            // accidental, characteristic, frequent and quasi-permanent rows can
                            // appear, and frequent always comes with reduction.
                            IReductionRedistributionDataSIA reduction = memberValues.ReductionData;
                            moment = reduction.MomentReduction || reduction.ShearForceReduction;
                            redistribute = reduction.MomentRedistribution;
                            linearMember = true;
                        }
                        break;
                }

                // Rows are added in a fixed order that alternates reduction and redistribution per
                // combination. Example: Ec2 with moment reduction on, redistribution off, fatigue
                // check on, no annex and fire check off gives seven rows. They are fundamental,
                // accidental, fatigue and fatigue-cyclic reduction, then characteristic, frequent
                // and quasi-permanent reduction.
                List<InputLoadReductRedistValuesVM> loads = new List<InputLoadReductRedistValuesVM>();

                if (moment)
                {
                    loads.Add(this.fundamentalReduction);
                }

                if (redistribute)
                {
                    loads.Add(this.fundamentalRedistribution);
                }

                if (moment)
                {
                    loads.Add(this.accidentalReduction);
                }

                if (redistribute)
                {
                    loads.Add(this.accidentalRedistribution);
                }

                // Fatigue rows need the fatigue check as well as the matching reduction or
                // redistribution setting.
                if (fatigue)
                {
                    if (moment)
                    {
                        loads.Add(this.fatigueReduction);
                    }

                    if (redistribute)
                    {
                        loads.Add(this.fatigueRedistribution);
                    }

                    if (moment)
                    {
                        loads.Add(this.fatigueCyclicReduction);
                    }

                    if (redistribute)
                    {
                        loads.Add(this.fatigueCyclicRedistribution);
                    }
                }

                // The characteristic, frequent and quasi-permanent combinations have reduction
                // rows only, never redistribution rows.
                if (moment)
                {
                    loads.Add(this.characteristicReduction);

                    if (linearMember)
                    {
                        loads.Add(this.frequentReduction);
                    }

                    loads.Add(this.quasiPermanentReduction);
                }

                // Fire reduction ratio
                if (fireResistance)
                {
                    if (moment)
                    {
                        loads.Add(this.fireResistanceReduction);
                    }

                    if (redistribute)
                    {
                        loads.Add(this.fireResistanceRedistribution);
                    }
                }

                // Casts to object so the grid receives a plain object[]; a new array is built on
                // every read, so it follows setting changes made since the last read.
                var objects = from newLoad in loads select newLoad as object;

                return objects.ToArray();
            }
        }        

        /// <summary>
        /// Called after a single grid edit; it raises the loads notification only outside a
        /// multi-edit.
        /// </summary>
        internal void Edit()
        {
            if (this.canDeleteResults)
            {
                this.loads.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Starts a multi-edit by suppressing the per-edit notification until EndMultiEdit.
        /// </summary>
        internal void BeginMultiEdit()
        {
            this.canDeleteResults = false;
        }

        /// <summary>
        /// Ends a multi-edit and raises one notification for all edits made since BeginMultiEdit,
        /// whether or not any Edit call came in between.
        /// </summary>
        internal void EndMultiEdit()
        {
            this.canDeleteResults = true;
            this.loads.NotifyPropertyChanged();
        }
    }
}
