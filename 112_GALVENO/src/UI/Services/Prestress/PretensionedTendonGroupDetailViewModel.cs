/*
 * Holds editable copies of a pretensioned tendon group's data and raises property-change
 * notifications so bound views stay current. SetDataFromTendon fills the fields from a group, and
 * GetDataToTendon copies them back. Per-end stressing values are exposed only for the ends that
 * Indication marks as stressed, and a lock flag turns the editable properties off. The stress
 * limit comes from the selected material and the project's concrete setup. Choosing a material
 * clamps the initial stresses to that limit, and CheckValue and Result compare the stresses with
 * the limit.
 */
using System.Collections.Generic;
using CI.Common;
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Results.Checks;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;

namespace GALVENO.UI.Services.Prestress
{
    internal class PretensionedTendonGroupDetailViewModel : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// The owning group view model. It supplies the stressing procedure list and, through its
        /// Parent chain, the project used for the stress limit.
        /// </summary>
        private PretensionedTendonGroupViewModel parentVM;
        /// <summary>
        /// May be null after construction. LimitTendonStress then looks it up from the parent chain
        /// and caches it here.
        /// </summary>
        private TendonDesignerProject project;
        /// <summary>
        /// Set only by SetDataFromTendon. It combines the group's own Locked flag with the caller's
        /// noEdit request, and every IsEnable*, IsEditable and IsReadOnly property reads it.
        /// </summary>
        private bool locked;

        #region constructors

        /// <summary>
        /// Passing no project is allowed, because LimitTendonStress resolves the project lazily on
        /// first use.
        /// </summary>
        internal PretensionedTendonGroupDetailViewModel(PretensionedTendonGroupViewModel parent, TendonDesignerProject project = null)
        {
            parentVM = parent;
            this.project = project;
        }

        #endregion

        #region properties

        private string name;
        public string Name
        {
            get => this.name;
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        private IMatPrestressSteel material;
        public IMatPrestressSteel Material
        {
            get => this.material;
            set
            {
                if (material != value)
                {
                    // Detaches the handler from the outgoing material so that its later changes no
                    // longer re-raise LimitTendonStress for this view model.
                    if (material != null) (material as ElementBase).PropertyChanged -= BondedTendonDetailViewModelPropertyChanged;

                    material = value;
                    OnPropertyChanged("Material");
                    // Runs after the new material is stored, so the clamp uses the limit for the
                    // new material. The LimitTendonStress notification follows it.
                    SetTendonStressing();
                    OnPropertyChanged(nameof(LimitTendonStress));
                    // Subscribes to the new material so that edits to its properties refresh the
                    // displayed limit through BondedTendonDetailViewModelPropertyChanged.
                    if (material != null) (material as ElementBase).PropertyChanged += BondedTendonDetailViewModelPropertyChanged;
                }
            }
        }

        private ILoadCase loadCase;
        public ILoadCase LoadCase
        {
            get => loadCase;
            set
            {
                if (loadCase != value)
                {
                    loadCase = value;
                    OnPropertyChanged("LoadCase");
                }
            }
        }

        public string LoadCaseName => loadCase != null ? loadCase.Name : string.Empty;

        private long numberOfStrand;
        [LimitingValues(1, 1000)]
        public long NumberOfStrand
        {
            get => numberOfStrand;
            set
            {
                if (numberOfStrand != value)
                {
                    numberOfStrand = value;
                    OnPropertyChanged("NumberOfStrand");
                }
            }
        }

        private double frictionCoefficient;
        [LimitingValues(0, 10)]
        public double FrictionCoefficient
        {
            get => frictionCoefficient;
            set
            {
                if (frictionCoefficient != value)
                {
                    frictionCoefficient = value;
                    OnPropertyChanged("FrictionCoefficient");
                }
            }
        }

        private double unintendedAngularChangePerUnit;
        [LimitingValues(0, 10)]
        public double UnintendedAngularChangePerUnit
        {
            get => unintendedAngularChangePerUnit;
            set
            {
                if (unintendedAngularChangePerUnit != value)
                {
                    unintendedAngularChangePerUnit = value;
                    OnPropertyChanged("UnintendedAngularChangePerUnit");
                }
            }
        }

        private TendonIndication indication;
        public TendonIndication Indication
        {
            get => indication;
            set
            {
                if (indication != value)
                {
                    indication = value;
                    OnPropertyChanged("Indication");
                    // The enable flags and per-end stress getters all depend on Indication, so
                    // each of them is re-announced. Without this, the bound fields would keep
                    // showing or hiding values for the old indication.
                    OnPropertyChanged("IsEnableFromBegin");
                    OnPropertyChanged("IsEnableFromEnd");
                    OnPropertyChanged("AnchorageSetBegin");
                    OnPropertyChanged("AnchorageSetEnd");
                    OnPropertyChanged("StressDuringCorrectingBegin");
                    OnPropertyChanged("StressDuringCorrectingEnd");
                    OnPropertyChanged("InitialStressBegin");
                    OnPropertyChanged("InitialStressEnd");
                }
            }
        }


        private IStressingProcedureType stressingProcedure;
        public IStressingProcedureType StressingProcedureType
        {
            get => stressingProcedure;
            set
            {
                if (stressingProcedure != value)
                {
                    stressingProcedure = value;
                    // DurationOfKeepingStress and its enable flag depend on the procedure's Type,
                    // which is why both are re-notified here.
                    OnPropertyChanged("StressingProcedureType");
                    OnPropertyChanged("DurationOfKeepingStress");
                    OnPropertyChanged("IsEnableDurationOfKeepingStress");
                }
            }
        }

        /// <summary>
        /// Passed through from the parent, so every detail view model under one parent shares the
        /// same list.
        /// </summary>
        public IList<ValueDescriptionPair> StressingProcedureTypeList => parentVM.StressingProcedureTypeList;

        private double durationOfShortTermRelaxation;
        [LimitingValues(0, 1e6)]
        public double? DurationOfShortTermRelaxation
        {
            get => durationOfShortTermRelaxation;
            set
            {
                // Comparing a double with a double? that is null counts as a change. Assigning
                // null therefore always stores 0 and raises a notification.
                if (durationOfShortTermRelaxation != value)
                {
                    durationOfShortTermRelaxation = value.GetValueOrDefault();
                    OnPropertyChanged("DurationOfShortTermRelaxation");
                }
            }
        }

        private double anchorageSetBegin;
        [LimitingValues(0, 1000)]
        public double? AnchorageSetBegin
        {
            // The stored value is kept while the beginning is not stressed, and the getter just
            // returns null so the view shows nothing. Switching Indication back brings the old
            // number back.
            get => IsStressingFromBegin == true ? anchorageSetBegin : (double?)null;
            set
            {
                if (anchorageSetBegin != value)
                {
                    anchorageSetBegin = value.GetValueOrDefault();
                    OnPropertyChanged("AnchorageSetBegin");
                }
            }
        }
        private double anchorageSetEnd;
        [LimitingValues(0, 1000)]
        public double? AnchorageSetEnd
        {
            // Mirrors AnchorageSetBegin for the end side, and is hidden when Indication is
            // BeginningOfTendon.
            get => IsStressingFromEnd == true ? anchorageSetEnd : (double?)null;
            set
            {
                if (anchorageSetEnd != value)
                {
                    anchorageSetEnd = value.GetValueOrDefault();
                    OnPropertyChanged("AnchorageSetEnd");
                }
            }
        }

        private double stressDuringCorrectingBegin;
        [LimitingValues(0, 1e12)]
        public double? StressDuringCorrectingBegin
        {
            get => IsStressingFromBegin == true ? stressDuringCorrectingBegin : (double?)null;
            set
            {
                if (stressDuringCorrectingBegin != value)
                {
                    stressDuringCorrectingBegin = value.GetValueOrDefault();
                    OnPropertyChanged("StressDuringCorrectingBegin");
                }
            }
        }

        private double stressDuringCorrectingEnd;
        [LimitingValues(0, 1e12)]
        public double? StressDuringCorrectingEnd
        {
            get => IsStressingFromEnd == true ? stressDuringCorrectingEnd : (double?)null;
            set
            {
                if (stressDuringCorrectingEnd != value)
                {
                    stressDuringCorrectingEnd = value.GetValueOrDefault();
                    OnPropertyChanged("StressDuringCorrectingEnd");
                }
            }
        }

        private double durationOfKeepingStress;
        [LimitingValues(0, 1e9)]
        public double? DurationOfKeepingStress
        {
            // Returns null unless the stressing procedure is PartIv and the group is unlocked,
            // because it shares its condition with IsEnableDurationOfKeepingStress.
            get => IsEnableDurationOfKeepingStress == true ? durationOfKeepingStress : (double?)null;
            set
            {
                if (durationOfKeepingStress != value)
                {
                    durationOfKeepingStress = value.GetValueOrDefault();
                    OnPropertyChanged("DurationOfKeepingStress");
                }
            }
        }

        private double initialStressBegin;
        [LimitingValues(0, 1e12)]
        public double? InitialStressBegin
        {
            get => IsStressingFromBegin == true ? initialStressBegin : (double?)null;
            set
            {
                if (initialStressBegin != value)
                {
                    initialStressBegin = value.GetValueOrDefault();
                    OnPropertyChanged("InitialStressBegin");
                }
            }
        }

        private double initialStressEnd;
        [LimitingValues(0, 1e12)]
        public double? InitialStressEnd
        {
            // A null assignment stores 0, the same as the other nullable setters.
            get => IsStressingFromEnd==true ? initialStressEnd : (double?)null;
            set
            {
                if (initialStressEnd != value)
                {
                    initialStressEnd = value.GetValueOrDefault();
                    OnPropertyChanged("InitialStressEnd");
                }
            }
        }

        private double blanketedLengthBegin;
        [LimitingValues(0, 100)]
        public double BlanketedLengthBegin
        {
            get => blanketedLengthBegin;
            set
            {
                // The comparison passes a tolerance of 1e-10 instead of using exact inequality, so
                // a tiny rounding difference does not raise a notification.
                if (!blanketedLengthBegin.IsEqual(value, 1e-10))
                {
                    blanketedLengthBegin = value;
                    OnPropertyChanged("BlanketedLengthBegin");
                }
            }
        }

        private double blanketedLengthEnd;
        [LimitingValues(0, 100)]
        public double BlanketedLengthEnd
        {
            get => blanketedLengthEnd;
            set
            {
                if (!blanketedLengthEnd.IsEqual(value, 1e-10))
                {
                    blanketedLengthEnd = value;
                    OnPropertyChanged("BlanketedLengthEnd");
                }
            }
        }

        /// <summary>
        /// The maximum allowed tendon stress, computed on every read by
        /// TendonViewModel.MaxTendonStress from the current material and the project's
        /// ConcreteSetup. It returns null when the parent or its MainViewModel chain is missing.
        /// </summary>
        public double? LimitTendonStress
        {
            get
            {
                if (parentVM == null) return null;
                if (project == null)
                {
                    if (parentVM.Parent == null) return null;
                    if (parentVM.Parent.MainViewModel == null) return null;
                    // Caches the looked-up project, so later reads skip the parent chain.
                    project = parentVM.Parent.MainViewModel.Project;
                }
                return TendonViewModel.MaxTendonStress(material, project.ConcreteSetup);
            }
            // The setter discards any assigned value. The property is read-only in effect even
            // when a binding writes to it.
            set { return; }
        }

        public string LimitTendonStressTT
        {
            get
            {
                // Chooses the tooltip text by the material's standard-specific interface, and
                // returns null for any other material type.
                if (material is StructModel.Libraries.Material.ECEN.IMatPrestressSteelECEN)
                    return Resources.LimitTendonStressEc2TT;
                else if (material is StructModel.Libraries.Material.SIA.IMatPrestressSteelSIA)
                    return Resources.LimitTendonStressSIATT;
                else return null;
            }
        }

        public double InitialStress
        {
            get
            {
                // Each side counts only when that end is stressed and has a value, and an
                // unstressed side contributes 0. For example, with Indication BeginningOfTendon
                // and a begin stress of 1200, the end side is 0, so the result is 1200.
                var isbegin = Indication != TendonIndication.EndOfTendon && InitialStressBegin.HasValue == true ? (double)InitialStressBegin : 0;
                var isend = Indication != TendonIndication.BeginningOfTendon && InitialStressEnd.HasValue == true ? (double)InitialStressEnd : 0;
                return System.Math.Max(isbegin, isend);
            }
        }

        public bool IsStressingFromBegin => Indication != TendonIndication.EndOfTendon;

        public bool IsStressingFromEnd => Indication != TendonIndication.BeginningOfTendon;

        public bool IsEnableFromBegin => IsStressingFromBegin && !locked;
        public bool IsEnableFromEnd => IsStressingFromEnd && !locked;

        /// <summary>
        /// Enabled only for the PartIv procedure type while unlocked. It reads
        /// stressingProcedure.Type, so a procedure must have been set before this is bound.
        /// </summary>
        public bool IsEnableDurationOfKeepingStress => stressingProcedure.Type == ProcedureType.PartIv && !locked;

        public bool IsEnableDurationOfShortTermRelaxation => stressingProcedure.Type == ProcedureType.PartIv && !locked;

        public bool IsEditable => !locked;
        public bool IsReadOnly => locked;

        public double CheckValue
        {
            get
            {
                // IsCalculated guarantees that LimitTendonStress is non-null and positive, so the
                // casts and divisions below cannot divide by zero. Each side is evaluated only
                // when the matching getter returns a value.
                if (IsCalculated == true)
                {
                    // Each ratio is the initial stress over the limit, and the larger one is the
                    // utilisation. For example, 1300 at the beginning against a limit of 1395
                    // gives about 0.93.
                    var isbegin = indication != TendonIndication.EndOfTendon ? (double)InitialStressBegin / (double)LimitTendonStress : 0;
                    var isend = indication != TendonIndication.BeginningOfTendon ? (double)InitialStressEnd / (double)LimitTendonStress : 0;
                    return System.Math.Max(isbegin, isend);
                }
                return 0;
            }
        }

        public CheckResult Result
        {
            get
            {
                // Ok holds up to a utilisation of 1 within a tolerance of 1e-10, so 1.00000000001
                // still passes and anything clearly above 1 fails. N_A is returned whenever no
                // usable limit exists.
                if (IsCalculated == true)
                    if (CheckValue.IsGreater(1, 1e-10) == false)
                        return CheckResult.Ok;
                    else
                        return CheckResult.Fail;
                else
                    return CheckResult.N_A;
            }
        }

        public bool IsCalculated => LimitTendonStress == null ? false : ((double)LimitTendonStress).IsGreater(0, 1e-10);

        /// <summary>
        /// The total steel area is the material's area per strand times the strand count. For
        /// example, 140 × 3 gives 420, and the result is 0 when no material is chosen.
        /// </summary>
        public double Area => material == null ? 0 : material.Area * NumberOfStrand;

        public double Diameter
        {
            get
            {
                var a = Area;
                // This is the diameter of a single circle with the combined area, d = √(4A/π). For
                // an area of 100, 4·100/π ≈ 127.3 and its square root ≈ 11.28.
                var rr = 4 * a / (System.Math.PI);
                var area = System.Math.Sqrt(rr);
                return area;
            }
        }

        /// <summary>
        /// The diameter of one strand as given by the material. It needs Material to be non-null.
        /// </summary>
        public double DiameterFromMaterial => Material.Diameter;

        #endregion

        #region methods  

        /// <summary>
        /// Writes the backing fields directly, so no change notifications are raised and
        /// SetTendonStressing is not run while loading. The material handler is moved from the old
        /// material to the new one around the copy.
        /// </summary>
        public void SetDataFromTendon(IPretensionedTendonGroup tendonGroup, bool noEdit)
        {
            if (material != null) (material as ElementBase).PropertyChanged -= BondedTendonDetailViewModelPropertyChanged;

            name = tendonGroup.Name;
            material = tendonGroup.Material;
            loadCase = tendonGroup.LoadCase;
            numberOfStrand = tendonGroup.NumberOfStrand;
            // The group is locked when its Locked value is non-zero or the caller asks for no
            // editing.
            locked = tendonGroup.Locked != 0 | noEdit;

            // The group is expected to implement ITendonCalculationData as well, since its members
            // are read through this cast without a null check.
            var calculationData = (tendonGroup as ITendonCalculationData);
            stressingProcedure = calculationData.StressingProcedure;
            durationOfShortTermRelaxation = calculationData.DurationOfShortTermRelaxation;
            durationOfKeepingStress = calculationData.DurationOfKeepingStress;
            initialStressBegin = calculationData.InitialStressBegin;

            if (material != null) (material as ElementBase).PropertyChanged += BondedTendonDetailViewModelPropertyChanged;
        }

        /// <summary>
        /// Copies the edited backing fields into the group, using the raw stored numbers rather
        /// than the null-masked property values.
        /// </summary>
        public void GetDataToTendon(IPretensionedTendonGroup tendonGroup)
        {
            // The material handler is detached before the group receives the material reference.
            if (material != null) (material as ElementBase).PropertyChanged -= BondedTendonDetailViewModelPropertyChanged;

            tendonGroup.Name = name;
            tendonGroup.Material = material;
            tendonGroup.LoadCase = this.loadCase;
            tendonGroup.NumberOfStrand = numberOfStrand;

            (tendonGroup as ITendonCalculationData).StressingProcedure = this.stressingProcedure;
            (tendonGroup as ITendonCalculationData).DurationOfShortTermRelaxation = this.durationOfShortTermRelaxation;
            (tendonGroup as ITendonCalculationData).DurationOfKeepingStress = this.durationOfKeepingStress;
            (tendonGroup as ITendonCalculationData).InitialStressBegin = this.initialStressBegin;
        }

        /// <summary>
        /// Clamps both initial stresses so that neither exceeds the current limit, and does nothing
        /// when the limit cannot be computed. For example, a limit of 1395 and a begin stress of
        /// 1500 leave the begin stress at 1395, while 1200 stays 1200.
        /// </summary>
        internal void SetTendonStressing()
        {
            if (LimitTendonStress == null) return;
            // The assignment goes through the property setter, so a clamped value raises its
            // change notification.
            InitialStressBegin = System.Math.Min((double)LimitTendonStress, (double)initialStressBegin);
            InitialStressEnd = System.Math.Min((double)LimitTendonStress, (double)initialStressEnd);
        }

       
        #endregion

        /// <summary>
        /// Fires for any property change on the subscribed material, whatever its name. It
        /// re-announces only LimitTendonStress, so views read a fresh limit.
        /// </summary>
        private void BondedTendonDetailViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(LimitTendonStress));
        }
    }

}
