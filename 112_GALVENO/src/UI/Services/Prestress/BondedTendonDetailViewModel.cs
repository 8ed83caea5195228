/*
 * Edits the settings of one bonded tendon, such as material, strand count, friction, stressing
 * side, anchorage set and initial stresses, and checks the initial stress against a limit derived
 * from the material and the project's concrete setup. SetDataFromTendon copies a tendon's stored
 * values into private fields. The public properties expose those fields for binding, and
 * GetDataToTendon writes them back. The parent view model supplies the stressing procedure list
 * and the tendon that carries the allowance-factor attribute. When no project is passed in,
 * LimitTendonStress and AllowanceFactorVisibility fetch it through the parent chain and keep it. A
 * listener on the selected material re-raises the limit whenever the material changes.
 */
using GALVENO.UI.Common;
using Prism.Commands;
using System;
using System.Linq;
using System.Collections.Generic;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.Prestress.TendonDesignerProject;
using CI.DataModel;
using CI.Common;
using CI.ProjectData;
using GALVENO.Results.Checks;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.Services.Setup;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// BondedTendonDetailViewModel
    /// </summary>
    internal class BondedTendonDetailViewModel : NotifyPropertyChangedImpl
    {
        private string _name = null;
        private IMatPrestressSteel _material = null;
        private ILoadCase _loadCase = null;
        private long _numberOfStrand = 0;
        private double _frictionCoefficient = 0.0;            // μ
        private double _unintendedAngularChangePerUnit = 0.0; // κ
        /// <summary>
        /// The stressing side is read by IsStressingFromBegin and IsStressingFromEnd, which decide
        /// whether each begin or end value is shown or hidden.
        /// </summary>
        private TendonIndication _indication = TendonIndication.Begin;
        private IStressingProcedureType _stressingProcedure = null;
        private double _durationOfShortTermRelaxation = 0.0;
        private double _anchorageSetBegin = 0.0;
        private double _anchorageSetEnd = 0.0;
        private double _stressDuringCorrectingBegin = 0.0;
        private double _stressDuringCorrectingEnd = 0.0;
        private double _durationOfKeepingStress = 0.0;
        private double _initialStressBegin = 0.0;
        private double _initialStressEnd = 0.0;
        private double _allowanceFactor = 0.0;
        /// <summary>
        /// Set only by SetDataFromTendon, either from the tendon's Locked flag or from the noEdit
        /// argument. It turns off every IsEnable* flag and IsEditable, and it turns on IsReadOnly.
        /// </summary>
        private bool _locked = false;

        // Parent
        private BondedTendonViewModel parentVM = null;

        // Project
        private GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject project = null;

        /// <summary>
        /// Constructor
        /// </summary>
        internal BondedTendonDetailViewModel(BondedTendonViewModel parent, GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler, GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject project = null)
        {
            // Only stores its arguments and builds the material command; no tendon data is loaded
            // until SetDataFromTendon is called.
            this.parentVM = parent;
            this.project = project;
            this.MprlControler = mprlControler;
            MaterialCommand = new DelegateCommand<object>(ExecuteMaterialCommand);
        }

        public GALVENO.StructModel.Libraries.IMprlItemToProjectControl MprlControler { get; private set; }
        public DelegateCommand<object> MaterialCommand { get; set; }

        public BondedTendonViewModel Parent
        {
            get { return parentVM; }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }


        public IMatPrestressSteel Material
        {
            get { return _material; }
            set
            {
                if (_material != value)
                {
                    // Detaches the listener from the old material before the field is replaced, so
                    // an edit to a material that is no longer selected does not raise
                    // LimitTendonStress.
                    if (_material != null)
                    {
                        (_material as CI.DataModel.ElementBase).PropertyChanged -= BondedTendonDetailViewModelPropertyChanged;
                    }
                    _material = value;
                    OnPropertyChanged(nameof(Material));

                    // The clamp runs after the new material is stored, because SetTendonStressing
                    // reads the limit of the new material through LimitTendonStress.
                    SetTendonStressing();
                    OnPropertyChanged(nameof(LimitTendonStress));

                    // The material is cast to ElementBase to reach its PropertyChanged event. Any
                    // property change on the material then re-raises LimitTendonStress through
                    // BondedTendonDetailViewModelPropertyChanged.
                    if (_material != null)
                    {
                        (_material as CI.DataModel.ElementBase).PropertyChanged += BondedTendonDetailViewModelPropertyChanged;
                    }
                }
            }
        }

        public IEnumerable<IMatPrestressSteel> Materials
        {
            get
            {
                // Returns null instead of an empty list when there is no project or structural
                // model. The project here is the field as it stands; this getter does not look it
                // up through the parent.
                if (project == null || project.StructuralModel == null)
                {
                    return null;
                }

                // Builds a new list on each read. ExecuteMaterialCommand raises Materials after
                // importing an item, so a bound list picks up the new element.
                return project.StructuralModel.ContainerStorage.GetContainer<IMatPrestressSteel>().GetElements().Select(x => x.Value).ToList();
            }
        }

        public ILoadCase LoadCase
        {
            get { return _loadCase; }
            set
            {
                if (_loadCase != value)
                {
                    _loadCase = value;
                    OnPropertyChanged(nameof(LoadCase));
                }
            }
        }

        public string LoadCaseName
        {
            get
            {
                return _loadCase != null ? _loadCase.Name : string.Empty;
            }
        }

        /// <summary>
        /// The limit of 1 to 1000 strands is declared as an attribute and is not enforced by the
        /// setter. Area multiplies the material's strand area by this count.
        /// </summary>
        [LimitingValues(1, 1000)]
        public long NumberOfStrand
        {
            get { return _numberOfStrand; }
            set
            {
                if (_numberOfStrand != value)
                {
                    _numberOfStrand = value;
                    OnPropertyChanged(nameof(NumberOfStrand));
                }
            }
        }


        [LimitingValues(0, 10)]
        public double FrictionCoefficient  // μ
        {
            get { return _frictionCoefficient; }
            set
            {
                if (_frictionCoefficient != value)
                {
                    _frictionCoefficient = value;
                    OnPropertyChanged(nameof(FrictionCoefficient));
                }
            }
        }

        [LimitingValues(0, 10)]
        public double UnintendedAngularChangePerUnit
        {
            get { return _unintendedAngularChangePerUnit; }
            set
            {
                if (_unintendedAngularChangePerUnit != value)
                {
                    _unintendedAngularChangePerUnit = value;
                    OnPropertyChanged(nameof(UnintendedAngularChangePerUnit));
                }
            }
        }

        public TendonIndication Indication
        {
            get { return _indication; }
            set
            {
                // A change of side affects which begin and end values are exposed, so every
                // dependent getter is notified along with the enabled flags.
                if (_indication != value)
                {
                    _indication = value;

                    // Odeslani pro update UI
                    OnPropertyChanged(nameof(Indication));
                    OnPropertyChanged(nameof(IndicationText));
                    OnPropertyChanged(nameof(IsEnableFromBegin));
                    OnPropertyChanged(nameof(IsEnableFromEnd));
                    OnPropertyChanged(nameof(AnchorageSetBegin));
                    OnPropertyChanged(nameof(AnchorageSetEnd));
                    OnPropertyChanged(nameof(StressDuringCorrectingBegin));
                    OnPropertyChanged(nameof(StressDuringCorrectingEnd));
                    OnPropertyChanged(nameof(InitialStressBegin));
                    OnPropertyChanged(nameof(InitialStressEnd));
                }
            }
        }

        public string IndicationText
        {
            get
            {
                // The labels follow the four named indications. Any other enum value gives an
                // empty label, although the IsStressingFrom* checks still treat it as stressing
                // from both sides.
                switch (_indication)
                {
                    case TendonIndication.Begin:
                        return Resources.Beginning;
                    case TendonIndication.End:
                        return Resources.End;
                    case TendonIndication.BothBegin:
                        return Resources.BothBegin;
                    case TendonIndication.BothEnd:
                        return Resources.BothEnd;
                    default:
                        return string.Empty;
                }
            }
        }

        public IStressingProcedureType StressingProcedureType
        {
            get { return _stressingProcedure; }
            set
            {
                if (_stressingProcedure != value)
                {
                    _stressingProcedure = value;

                    // Odeslani pro update UI
                    OnPropertyChanged(nameof(StressingProcedureType));
                    OnPropertyChanged(nameof(StressingProcedureTypeText));
                    OnPropertyChanged(nameof(DurationOfKeepingStress));

                    // The enabled state and the exposed value of DurationOfKeepingStress depend on
                    // the procedure type, so both are re-raised here.
                    OnPropertyChanged(nameof(IsEnableDurationOfKeepingStress));
                }
            }
        }

        /// <summary>
        /// List of stressing procedure types
        /// </summary>
        public IList<ValueDescriptionPair> StressingProcedureTypeList
        {
            // The list is the parent's and is not held by this view model, so every tendon detail
            // under one parent shares the same choices.
            get { return parentVM.StressingProcedureTypeList; }
        }

        public string StressingProcedureTypeText
        {
            get
            {
                // Matches the current procedure against the Key of each pair. If nothing matches,
                // for example when no procedure is set, the text is empty.
                var pair = parentVM.StressingProcedureTypeList.FirstOrDefault(pt => pt.Key == _stressingProcedure);

                if (pair != null)
                    return pair.Description;

                return string.Empty;
            }
        }

        [LimitingValues(0, 1000000)]
        public double? DurationOfShortTermRelaxation
        {
            get { return _durationOfShortTermRelaxation; }
            set
            {
                // A binding that pushes null here clears the value to the default of zero. The
                // same applies to the other nullable setters.
                if (_durationOfShortTermRelaxation != value.GetValueOrDefault())
                {
                    _durationOfShortTermRelaxation = value.GetValueOrDefault();
                    OnPropertyChanged(nameof(DurationOfShortTermRelaxation));
                }
            }
        }

        [LimitingValues(0, 1000)]
        public double? AnchorageSetBegin   // Δlb [mm]  ... AnchorageSetLengthLowerStress
        {
            get
            {
                // When the tendon is not stressed from the beginning, the getter returns null so
                // the field shows blank. The stored value is kept, still accepted by the setter,
                // and still written back by GetDataToTendon.
                if (IsStressingFromBegin)
                {
                    return _anchorageSetBegin;
                }

                return null;
            }
            set
            {
                if (_anchorageSetBegin != value.GetValueOrDefault())
                {
                    _anchorageSetBegin = value.GetValueOrDefault();
                    OnPropertyChanged(nameof(AnchorageSetBegin));
                }
            }

        }

        [LimitingValues(0, 1000)]
        public double? AnchorageSetEnd  // Δlt [mm]  ... AnchorageSetLengthUpperStress
        {
            get
            {
                // This mirrors AnchorageSetBegin for the end side. It returns null only when the
                // indication is Begin, so End, BothBegin and BothEnd all expose the value.
                if (IsStressingFromEnd)
                {
                    return _anchorageSetEnd;
                }

                return null;
            }
            set
            {
                if (_anchorageSetEnd != value.GetValueOrDefault())
                {
                    _anchorageSetEnd = value.GetValueOrDefault();
                    OnPropertyChanged(nameof(AnchorageSetEnd));
                }
            }

        }

        [LimitingValues(0, 1e12)]
        public double? StressDuringCorrectingBegin   // Δσpls,b [Mpa] ... StressReleaseLowerStress
        {
            get
            {
                if (IsStressingFromBegin)
                {
                    return _stressDuringCorrectingBegin;
                }

                return null;
            }
            set
            {
                if (_stressDuringCorrectingBegin != value.GetValueOrDefault())
                {
                    _stressDuringCorrectingBegin = value.GetValueOrDefault();
                    OnPropertyChanged(nameof(StressDuringCorrectingBegin));
                }
            }
        }

        [LimitingValues(0, 1e12)]
        public double? StressDuringCorrectingEnd   // Δσpls,t [Mpa] ... StressReleaseUpperStress
        {
            get
            {
                if (IsStressingFromEnd)
                {
                    return _stressDuringCorrectingEnd;
                }

                return null;
            }
            set
            {
                if (_stressDuringCorrectingEnd != value.GetValueOrDefault())
                {
                    _stressDuringCorrectingEnd = value.GetValueOrDefault();
                    OnPropertyChanged(nameof(StressDuringCorrectingEnd));
                }
            }
        }

        [LimitingValues(0, 1e9)]
        public double? DurationOfKeepingStress       // k [h]
        {
            get
            {
                // Shown only when the procedure type is BeforeRelaxation and the tendon is
                // unlocked. Otherwise it is null, while the stored hours are kept and saved.
                if (IsEnableDurationOfKeepingStress)
                {
                    return _durationOfKeepingStress;
                }
                return null;
            }
            set
            {
                if (_durationOfKeepingStress != value.GetValueOrDefault())
                {
                    _durationOfKeepingStress = value.GetValueOrDefault();
                    OnPropertyChanged(nameof(DurationOfKeepingStress));
                }
            }
        }

        [LimitingValues(0, 1e12)]
        public double? InitialStressBegin   // σthod [Mpa]  ... InitialStressLowerStress
        {
            get
            {
                if (IsStressingFromBegin)
                {
                    return _initialStressBegin;
                }

                return null;
            }
            set
            {
                if (_initialStressBegin != value.GetValueOrDefault())
                {
                    _initialStressBegin = value.GetValueOrDefault();
                    OnPropertyChanged(nameof(InitialStressBegin));
                }
            }
        }

        [LimitingValues(0, 1e12)]
        public double? InitialStressEnd   // σthtd [Mpa]  ... InitialStressUpperStress
        {
            get
            {
                if (IsStressingFromEnd)
                {
                    return _initialStressEnd;
                }

                return null;
            }
            set
            {
                if (_initialStressEnd != value.GetValueOrDefault())
                {
                    _initialStressEnd = value.GetValueOrDefault();
                    OnPropertyChanged(nameof(InitialStressEnd));
                }
            }
        }

        public double? LimitTendonStress
        {
            get
            {
                // The limit needs both the parent and a project. Without either one, the result is
                // null, and IsCalculated is then false, so no check is made.
                if (parentVM == null)
                {
                    return null;
                }

                if (project == null)
                {
                    if (parentVM.Parent == null || parentVM.Parent.MainViewModel == null)
                    {
                        return null;
                    }

                    // Caches the project found through the parent chain into the field. Later
                    // reads here, in Materials and in ExecuteMaterialCommand then use it.
                    project = parentVM.Parent.MainViewModel.Project;
                }

                // The limit comes from the material together with the project's concrete setup.
                // SetTendonStressing clamps the initial stresses to this value, and CheckValue
                // divides by it.
                return TendonViewModel.MaxTendonStress(_material, project.ConcreteSetup);
            }
            // The setter ignores the value it is given; the limit is only ever derived from the
            // material and the project.
            set { /* nothing to do here */ }
        }

        public string LimitTendonStressTT
        {
            get
            {
                // Chooses the tooltip by material family. For ECEN steel the DIN wording is used
                // when AllowanceFactorVisibility is true, SIA steel has its own text, and any
                // other or missing material gives null.
                if (_material is IMatPrestressSteelECEN)
                {
                    if (AllowanceFactorVisibility)
                        return Resources.LimitTendonStressEc2DINTT;
                    else
                        return Resources.LimitTendonStressEc2TT;
                }
                else if (_material is IMatPrestressSteelSIA)
                {
                    return Resources.LimitTendonStressSIATT;
                }
                else
                {
                    return null;
                }
            }
        }

        public string AllowanceFactorTT
        {
            get
            {
                // Joins four resource lines with the platform's newline to make one multi-line
                // tooltip.
                return Resources.AllowanceFactorTT + System.Environment.NewLine
                    + Resources.AllowanceFactorTT1 + System.Environment.NewLine
                    + Resources.AllowanceFactorTT2 + System.Environment.NewLine
                    + Resources.AllowanceFactorTT3;
            }
        }

        public double InitialStress
        {
            get
            {
                // Takes the higher of the active sides and counts an inactive side as 0. Example:
                // with BothBegin, begin 1300 and end 1250, the result is 1300; with Begin only,
                // the end value is ignored.
                var vb = (IsStressingFromBegin && InitialStressBegin.HasValue) ? InitialStressBegin.Value : 0;
                var ve = (IsStressingFromEnd && InitialStressEnd.HasValue) ? InitialStressEnd.Value : 0;
                return Math.Max(vb, ve);
            }
        }

        public bool IsStressingFromBegin
        {
            get
            {
                // True for every indication except End, so both Both* values count as stressing
                // from the beginning.
                return _indication != TendonIndication.End;
            }
        }

        public bool IsStressingFromEnd
        {
            get
            {
                // True for every indication except Begin, the mirror of IsStressingFromBegin.
                return _indication != TendonIndication.Begin;
            }
        }

        public bool IsEnableFromBegin
        {
            get { return IsStressingFromBegin && !_locked; }
        }
        public bool IsEnableFromEnd
        {
            get { return IsStressingFromEnd && !_locked; }
        }
        public bool IsEnableDurationOfKeepingStress
        {
            get { return ((_stressingProcedure.Type == ProcedureType.BeforeRelaxation) && !_locked); }
        }

        public bool IsEditable
        {
            get { return !_locked; }
        }

        public bool IsReadOnly
        {
            get { return _locked; }
        }


        public double CheckValue
        {
            get
            {
                if (IsCalculated)
                {
                    // Each active side's initial stress is divided by the limit, and the larger
                    // ratio is kept. Example: limit 1400 with begin 1300 gives 0.929; an end side
                    // of 1450 would give 1.036 and make the result Fail.
                    var vb = Indication != TendonIndication.End ? InitialStressBegin.Value / LimitTendonStress.Value : 0.0;
                    var ve = Indication != TendonIndication.Begin ? InitialStressEnd.Value / LimitTendonStress.Value : 0.0;

                    return Math.Max(vb, ve);
                }

                return 0.0;
            }
        }

        public CheckResult Result
        {
            get
            {
                if (IsCalculated)
                {
                    // A ratio of exactly 1.0 passes; only a ratio greater than 1.0 fails. NA is
                    // returned when no positive limit exists.
                    if (!CheckValue.IsGreater(1.0))
                        return CheckResult.OK;
                    else
                        return CheckResult.Fail;
                }

                return CheckResult.NA;
            }
        }

        public bool IsCalculated
        {
            get
            {
                // Requires a limit that is present and greater than zero. This keeps CheckValue
                // from dividing by a missing or zero limit.
                return (LimitTendonStress != null) ? LimitTendonStress.Value.IsGreater(0.0) : false;
            }
        }

        public double Area
        {
            // Total steel area is the strand area times the strand count, and 0 when no material
            // is set. Example: strand area 150 with 12 strands gives 1800.
            get { return _material == null ? 0 : _material.Area * NumberOfStrand; }
        }

        public double Diameter
        {
            // The diameter of a single circle with the same total area, d = √(4A/π). Example: A =
            // 1800 gives √(7200/π) ≈ 47.9. With no material, A is 0 and so is the diameter.
            get { return Math.Sqrt(4.0 * Area / Math.PI); }
        }

        public double DiameterFromMaterial
        {
            get { return _material.Diameter; }
        }

        public bool AllowanceFactorVisibility
        {
            get
            {
                // Uses the same lazy project lookup as LimitTendonStress. Without a project
                // reachable through the parent, it returns false.
                if (project == null)
                {
                    if (parentVM.Parent == null || parentVM.Parent.MainViewModel == null)
                    {
                        return false;
                    }

                    project = parentVM.Parent.MainViewModel.Project;
                }

                // True only for the Ec2 code with the DIN national annex. This value decides
                // whether the allowance factor is loaded, saved and mentioned in the tooltip.
                if (project.ProjectData.Code == CountryCode.Ec2)
                {
                    var pd = project.ProjectData.CodeDependentData as IProjectDataEc;
                    if (pd != null)
                    {
                        if (pd.AnnexCode == NationalAnnexCode.DIN)
                            return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// The range of 1 to 2 is declared as an attribute only. The value is read from and written
        /// to the parent tendon's EN attribute, and only while AllowanceFactorVisibility is true.
        /// </summary>
        [LimitingValues(1, 2)]
        public double AllowanceFactor
        {
            get { return _allowanceFactor; }
            set { _allowanceFactor = value; }
        }

        //
        // Methods
        //
        public void SetDataFromTendon(IBondedTendon bondedTendon, bool noEdit)
        {
            // The listener comes off the old material before the fields are overwritten, and it
            // goes back on the new material at the end. The fields are set directly, without
            // change notifications.
            if (_material != null)
            {
                (_material as CI.DataModel.ElementBase).PropertyChanged -= BondedTendonDetailViewModelPropertyChanged;
            }

            _name = bondedTendon.Name;
            _material = bondedTendon.Material;
            _loadCase = bondedTendon.LoadCase;
            _numberOfStrand = bondedTendon.NumberOfStrand;

            // A tendon counts as locked when its stored Locked value is anything other than 0, or
            // when the caller passes noEdit.
            _locked = bondedTendon.Locked != 0 || noEdit;

            // The calculation values come from the same object viewed through
            // ITendonCalculationData, so the tendon passed in must also implement that interface.
            var data = bondedTendon as ITendonCalculationData;
            _frictionCoefficient = data.FrictionCoefficient;
            _unintendedAngularChangePerUnit = data.UnintendedAngularChangePerUnit;
            _indication = data.Indication;
            _stressingProcedure = data.StressingProcedure;
            _durationOfShortTermRelaxation = data.DurationOfShortTermRelaxation;
            _anchorageSetBegin = data.AnchorageSetBegin;
            _anchorageSetEnd = data.AnchorageSetEnd;
            _stressDuringCorrectingBegin = data.StressDuringCorrectingBegin;
            _stressDuringCorrectingEnd = data.StressDuringCorrectingEnd;
            _durationOfKeepingStress = data.DurationOfKeepingStress;
            _initialStressBegin = data.InitialStressBegin;
            _initialStressEnd = data.InitialStressEnd;

            // The allowance factor lives on parentVM.Tendon, not on the bondedTendon argument. If
            // that tendon has no EN attribute yet, a new one is created and attached even though
            // this method only reads data.
            if (AllowanceFactorVisibility)
            {
                var eData = (parentVM.Tendon as IMemberAttributes).GetAttribute<IBondedTendonDataEN>();
                if (eData == null)
                {
                    eData = new GALVENO.StructModel.Structure.Prestress.BondedTendonDataEN();
                    (parentVM.Tendon as IMemberAttributes).AddAttribute(eData);
                }

                _allowanceFactor = eData.AllowanceFactor;
            }

            if (_material != null)
            {
                (_material as CI.DataModel.ElementBase).PropertyChanged += BondedTendonDetailViewModelPropertyChanged;
            }
        }

        /// <summary>
        /// The reverse of SetDataFromTendon. It writes every stored field back, including begin or
        /// end values whose getters currently return null because their side is inactive.
        /// </summary>
        public void GetDataToTendon(IBondedTendon bondedTendon)
        {
            if (_material != null)
            {
                (_material as CI.DataModel.ElementBase).PropertyChanged -= BondedTendonDetailViewModelPropertyChanged;
            }

            bondedTendon.Name = _name;
            bondedTendon.Material = _material;
            bondedTendon.LoadCase = _loadCase;
            bondedTendon.NumberOfStrand = _numberOfStrand;

            var data = bondedTendon as ITendonCalculationData;
            data.FrictionCoefficient = _frictionCoefficient;
            data.UnintendedAngularChangePerUnit = _unintendedAngularChangePerUnit;
            data.Indication = _indication;
            data.StressingProcedure = _stressingProcedure;
            data.DurationOfShortTermRelaxation = _durationOfShortTermRelaxation;
            data.AnchorageSetBegin = _anchorageSetBegin;
            data.AnchorageSetEnd = _anchorageSetEnd;
            data.StressDuringCorrectingBegin = _stressDuringCorrectingBegin;
            data.StressDuringCorrectingEnd = _stressDuringCorrectingEnd;
            data.DurationOfKeepingStress = _durationOfKeepingStress;
            data.InitialStressBegin = _initialStressBegin;
            data.InitialStressEnd = _initialStressEnd;

            // The allowance factor is saved only under Ec2 with the DIN annex. Otherwise the
            // attribute on the parent's tendon is left as it is.
            if (AllowanceFactorVisibility)
            {
                var eData = (parentVM.Tendon as IMemberAttributes).GetAttribute<IBondedTendonDataEN>();
                if (eData == null)
                {
                    eData = new GALVENO.StructModel.Structure.Prestress.BondedTendonDataEN();
                    (parentVM.Tendon as IMemberAttributes).AddAttribute(eData);
                }

                eData.AllowanceFactor = _allowanceFactor;
            }
        }

        /// <summary>
        /// Caps each initial stress at the current limit by going through the setters, which raise
        /// change notifications only when a value actually drops. Example: limit 1395 with a stored
        /// begin of 1500 sets begin to 1395, and an end of 1200 stays as it is.
        /// </summary>
        internal void SetTendonStressing()
        {
            var limitStress = LimitTendonStress;
            if (limitStress != null)
            {
                // The backing fields are clamped even for an inactive side, because the getters
                // return null for that side and cannot be used here.
                InitialStressBegin = Math.Min(limitStress.Value, _initialStressBegin);
                InitialStressEnd = Math.Min(limitStress.Value, _initialStressEnd);
            }
        }

        /// <summary>
        /// Any change on the selected material may change the limit, so this handler re-raises
        /// LimitTendonStress whatever the property name is.
        /// </summary>
        private void BondedTendonDetailViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(LimitTendonStress));
        }

        /// <summary>
        /// The command parameter is matched by its ToString text. A null parameter, or any text
        /// other than the two names handled, does nothing.
        /// </summary>
        private void ExecuteMaterialCommand(object obj)
        {
            if (obj == null)
                return;

            if (obj.ToString() == "FromMPRL")
            {
                if (MprlControler != null)
                {
                    // Imports a prestressing steel item into the project's container storage.
                    // Materials is raised first so the bound list contains the new element before
                    // it is selected through the Material setter.
                    var el = MprlControler.GetNewItemFromMPRL(typeof(IMatPrestressSteel), project.StructuralModel.ContainerStorage, true);
                    if (el != null)
                    {
                        OnPropertyChanged(nameof(Materials));
                        Material = el as IMatPrestressSteel;
                        OnPropertyChanged(nameof(Material));
                    }
                }
            }

            if (obj.ToString() == "ToMPRL")
            {
                // Exporting needs a selected material; with none selected the command returns
                // without doing anything.
                IMatPrestressSteel mat = Material;

                if (mat == null)
                    return;

                SyneLin.MprlModel.DataContract.MprlElementData mprlData = StructuralModelTools.SupportForMprl.SMToMprlElementDataConverter.Convert(mat);

                var cmd = new SyneLin.MprlEditor.Commands.AddMprlElementDataToUserDBCmd();
                var arg = new SyneLin.MprlEditor.Commands.AddMprlElementDataToUserDBCmdArg();

                // Reads the material-type entry from the converted data to choose the target
                // table. Prestressing steel goes to the PrestressingSteel container, and any other
                // type goes to Steel.
                var mtd = mprlData.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.MaterialType");

                SyneLin.MprlModel.TableContainerType type = SyneLin.MprlModel.TableContainerType.Steel;
                if (mtd.Value.ToString() == SyneLin.MprlModel.MaterialType.SteelPrestressing.ToString())
                {
                    type = SyneLin.MprlModel.TableContainerType.PrestressingSteel;
                }

                arg.MprlElement = mprlData;
                arg.ContainerType = type;
                // The export command is run with no owner window.
                arg.WindowOwner = null;

                cmd.Execute(arg);
            }
        }
    }
}
