using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Setup;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.Results.Checks;
using CI.Common;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using Prism.Commands;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.Prestress;
using System.Windows.Media.Imaging;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using GALVENO.PrestressUI;
using StructuralModelTools.SupportForMprl;
using GALVENO.ModelConverter;


namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Base for one tendon row in the tendon grid. Each setter that changes tendon data runs
    /// RefreshTendonCheck, so changes to checks and notifications belong in that override, not in
    /// the setters.
    /// </summary>
    public abstract class TendonViewModel :
         NotifyPropertyChangedImpl, CI.DataModel.IPropertyDataChanged, ICloneable
    {
        #region Public methods

        public abstract object Clone();

        #endregion

        #region Protected methods

        protected abstract string GetTendonTypeName();

        protected abstract bool CanEditNumberOfStrand();

        protected abstract Visibility GetVisibilityResultAfterPrestressing();

        protected abstract IEnumerable<GALVENO.StructModel.Loading.ILoadCase> GetAvailableLoadCases();

        /// <summary>
        /// Invoked on material has been changed
        /// </summary>
        protected abstract void OnMaterialChanged();

        #endregion

        #region Static methods

        /// <summary>
        /// Only bonded tendons and pretensioned tendon groups are supported. Any other ITendon type
        /// throws, so a new tendon type needs a branch here.
        /// </summary>
        public static TendonViewModel CreateTendonViewModel(IStructuralModel structuralModel, ITendon tendon,
            IModeler modeler, GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler)
        {
            if (tendon is IBondedTendon)
            {
                return new BondedTendonViewModel(structuralModel, tendon as IBondedTendon, modeler, mprlControler);
            }
            else if (tendon is IPretensionedTendonGroup)
            {
                return new PretensionedTendonGroupViewModel(structuralModel, tendon as IPretensionedTendonGroup, modeler, mprlControler);
            }

            throw new NotImplementedException("Create tendon VM - unexpexted type");
        }


        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tendon"></param>
        /// <param name="modeler"></param>
        public TendonViewModel(IStructuralModel structuralModel, ITendon tendon, IModeler modeler,
            GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler)
        {
            this.tendon = tendon;
            parent = null;
            this.structuralModel = structuralModel;
            this.modeler = modeler;
            MprlControler = mprlControler;
            sourceGeometry = null;
            MaterialCommand = new DelegateCommand<object>(ExecuteMaterialCommand);
        }

        #endregion

        public GALVENO.StructModel.Libraries.IMprlItemToProjectControl MprlControler { get; private set; }
        public DelegateCommand<object> MaterialCommand { get; set; }

        #region Public properties

        /// <summary>
        /// Contained tendon
        /// </summary>
        public ITendon Tendon
        {
            get
            {
                return tendon;
            }
            internal set
            {
                tendon = value;
            }
        }

        /// <summary>
        /// Index in tendon group
        /// </summary>
        public int Index
        {
            get
            {
                if (Parent == null)
                    return -1;

                // Returns a 1-based position for display. For example, the first item in Parent
                // gives 1. Without a parent the result is -1.
                return Parent.IndexOf(this) + 1; // shift 1 unconstrained
            }
        }

        /// <summary>
        /// Tendon name (used in grids)
        /// </summary>
        public string Name
        {
            get
            {
                if (tendon == null)
                    return "";

                return tendon.Name;
            }
            set
            {
                if (tendon != null)
                {
                    tendon.Name = value;
                }
            }
        }

        /// <summary>
        /// Type of tendon name (used in grids), read only property
        /// </summary>
        public string TendonTypeName
        {
            get
            {
                return GetTendonTypeName();
            }
        }

        /// <summary>
        /// Name of assigned LoadCase used in binding 
        /// use with AvailableLoadCases
        /// </summary>
        public string LoadCaseName
        {
            get
            {
                if (tendon == null || tendon.LoadCase == null)
                {
                    return string.Empty;
                }

                return tendon.LoadCase.Name;
            }
        }

        /// <summary>
        /// LoadCase contained in tendon.
        /// For PreTensioned tendon LoadCase with type LoadCaseType.PRESTRESS
        /// For other tendon LoadCase with type LoadCaseType.PRESTRESS_POST
        /// Null if not set
        /// </summary>
        public ILoadCase LoadCase
        {
            get
            {
                if (tendon == null)
                {
                    return null;
                }

                return tendon.LoadCase;
            }
            set
            {
                // Only a real change triggers the refresh. Assigning the same load case does not
                // rerun the tendon check.
                if (tendon != null && tendon.LoadCase != value)
                {
                    tendon.LoadCase = value;
                    RefreshTendonCheck();
                }
            }
        }

        /// <summary>
        /// Available load cases from Structure
        /// For PreTensioned tendon LoadCase with type LoadCaseType.PRESTRESS
        /// For other tendon LoadCase with type LoadCaseType.PRESTRESS_POST
        /// </summary>
        public IEnumerable<ILoadCase> AvailableLoadCases
        {
            get
            {
                return GetAvailableLoadCases();
            }
        }

        /// <summary>
        /// Is available the load case pick by user
        /// </summary>
        public bool IsEnableLoadCase
        {
            get
            {
                return Parent != null && Parent.MainViewModel != null && Parent.MainViewModel.Project != null
                    && Parent.MainViewModel.Project.Modeler != null && Parent.MainViewModel.Project.Modeler.GetLCPSupport() == ModelerLCPSupport.Full;
            }
        }

        /// <summary>
        /// Contained material
        /// </summary>
        public IMatPrestressSteel Material
        {
            get
            {
                if (tendon == null)
                    return null;

                return tendon.Material;
            }
            set
            {
                if (tendon != null && tendon.Material != value)
                {
                    // The material is set before SetTendonStressing, because the stress limit is
                    // read from the new material. The initial stress is clamped first, and then
                    // the check and the subclass hook run.
                    tendon.Material = value;
                    SetTendonStressing();
                    RefreshTendonCheck();
                    OnMaterialChanged();
                }
            }
        }

        /// <summary>
        /// Available materials (used in grids)
        /// </summary>
        public IEnumerable<IMatPrestressSteel> Materials
        {
            get
            {
                if (structuralModel == null)
                    return null;

                // A new list is built on every read, so a grid binding gets a fresh snapshot.
                // MaterialsChanged only raises the notification.
                return
                    structuralModel.ContainerStorage.GetContainer<IMatPrestressSteel>()
                        .GetElements().Values.ToList();
            }
        }

        /// <summary>
        /// Number of strand tendon couple. Grid not refreshed after change.
        /// </summary>
        [CI.DataModel.LimitingValues(1, 1000)]
        public long? NumberOfStrand
        {
            get
            {
                if (tendon == null)
                    return null;

                return tendon.NumberOfStrand;
            }
            set
            {
                if (tendon != null && value != null)
                {
                    long oldValue = tendon.NumberOfStrand;
                    // Zero and negative counts are ignored without any message, as is null. The
                    // range attribute applies outside this setter.
                    if (oldValue != value.Value && value > 0)
                    {
                        tendon.NumberOfStrand = (long)value;
                        // numberOfStrand change tendon section and likvidation
                        RefreshTendonCheck();
                    }
                }
            }
        }

        /// <summary>
        /// Return multiplicity of tendon in the group. Grid not refreshed after change.
        /// </summary>
        [CI.DataModel.LimitingValues(1, 1000)]
        public long? NumberTendonInGroup
        {
            get
            {
                if (tendon == null)
                    return null;

                return tendon.NumberTendonInGroup;
            }
            set
            {
                if (tendon != null && value != null)
                {
                    long oldValue = tendon.NumberTendonInGroup;
                    // Unlike NumberOfStrand, this setter has no positive-value guard. Any non-null
                    // change is written through.
                    if (oldValue != value.Value)
                    {
                        tendon.NumberTendonInGroup = (long)value;
                        RefreshTendonCheck();
                    }
                }
            }
        }

        /// <summary>
        /// Returns an object which allows changing the source geometry.
        /// </summary>
        public TendonSourceGeometryViewModel SourceGeometry
        {
            get
            {
                if(sourceGeometry == null)
                    sourceGeometry = TendonSourceGeometryViewModel.CreateViewModel(structuralModel, this);
                
                return sourceGeometry;
            }
        }

        internal GALVENO.StructModel.IStructuralModel StructuralModel
        {
            get
            {
                return structuralModel;
            }
        }

        #endregion

        #region private properties

        internal TendonsViewModel Parent
        {
            get
            {
                return parent;
            }
        }

        #endregion

        #region Ribbon stuff


        /// <summary>
        /// Is tendon locked. Locked tendon cannot be modify - Read only.
        /// </summary>
        public bool Locked
        {
            get
            {
                // Locked is stored as an integer, where any non-zero value means locked. This
                // getter and the setter need Tendon to be non-null.
                return Tendon.Locked != 0;
            }
            set
            {
                if (value != (Tendon.Locked != 0))
                {
                    // IsEditable and IsReadOnly come from Locked, so all three are raised
                    // together. Passing a non-null name means no model commit happens here.
                    Tendon.Locked = (value == true) ? 1 : 0;
                    NotifyPropertyChanged("Locked");
                    NotifyPropertyChanged("IsEditable");
                    NotifyPropertyChanged("IsReadOnly");
                }
            }
        }


        /// <summary>
        /// Flag whether is tendon data editable. Tendon is editable if it is not Locked and
        /// is assigned to correct owner (member or group). Don`t work with calculation model update.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return !IsReadOnly;
            }
            // The empty setters let two-way bindings attach without writing anything. The value is
            // always computed.
            set
            {               
            }
        }

        /// <summary>
        /// Flag whether is tendon numberOfStrand editable. Tendon is editable if it is not Locked and
        /// is assigned to correct owner (member or group). Don`t work with calculation model update.
        /// Not editable for pretensioned tendon group
        /// </summary>
        public bool IsEditableNumberOfStrand
        {
            get
            {
                return !IsReadOnly && CanEditNumberOfStrand();
            }
            set
            {
            }
        }

        /// <summary>
        /// Flag whether is tendon readonly. Tendon is readonly if it is locked + correct owner
        /// connected to IsValidDesignMember.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return Locked || !IsValidDesignMember;
            }
            set
            {
            }
        }

        /// <summary>
        /// Flag whether is tendon owner valid. Owner could be invalid if tendon is in group,
        /// but group has no member assigned.
        /// </summary>
        public bool IsValidDesignMember
        {
            get
            {
                // This needs Parent to be set. Before SetParent, or after Release, reading it
                // throws. That also affects IsReadOnly and IsEditable.
                return Parent.ActualDesignMember != null
                    && PrestressedDesignMemberTools.IsValidDesignMember(structuralModel, Parent.ActualDesignMember);
            }
        }

        /// <summary>
        /// Tendon position indication. Refer to GALVENO.StructModel.Libraries.Prestress.TendonIndication
        /// Class for reference. Doesn´t notify PropertyChanged.
        /// </summary>
        public TendonIndication? Indication
        {
            get
            {
                if (Tendon == null)
                    return null;

                return (Tendon as ITendonCalculationData).Indication;
            }
            set
            {
                if (Tendon != null && value != null)
                {
                    TendonIndication oldValue = (Tendon as ITendonCalculationData).Indication;
                    if (oldValue != value.Value)
                    {
                        (Tendon as ITendonCalculationData).Indication = (TendonIndication)value;
                        RefreshTendonCheck();
                    }
                }
                // Don`t call OnPropertyChanged // this value can be changed only from ribbon - checked / or internally
            }
        }

        /// <summary>
        /// Limit tendon stress has been chose according to material type
        /// </summary>
        public double? LimitTendonStress
        {
            get
            {
                return MaxTendonStress();
            }
            set
            {
                // value cannot be change - readonly
            }
        }

        internal double? MaxTendonStress()
        {
            if (Material != null)
            {
                // Without a parent chain the setup is null, and each code branch falls back to its
                // own default coefficients.
                return MaxTendonStress(Material, (Parent != null && Parent.MainViewModel != null) ? Parent.MainViewModel.Project.ConcreteSetup : null);
            }

            return null;
        }

        internal void SetTendonStressing()
        {
            var maxTendonStress = MaxTendonStress();
            if (maxTendonStress.HasValue)
            {
                (Tendon as ITendonCalculationData).InitialStressBegin = Math.Min(maxTendonStress.Value, (Tendon as ITendonCalculationData).InitialStressBegin);
                (Tendon as ITendonCalculationData).InitialStressEnd = Math.Min(maxTendonStress.Value, (Tendon as ITendonCalculationData).InitialStressEnd);
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Returns null for steel that is neither EN nor SIA. Callers then skip the clamp.
        /// </summary>
        public static double? MaxTendonStress(IMatPrestressSteel matPrestressSteel, ICalculationSetup setup)
        {
            if (matPrestressSteel is IMatPrestressSteelECEN)
            {
                return MaxTendonStressEN(matPrestressSteel, setup);
            }
            else if (matPrestressSteel is IMatPrestressSteelSIA)
            {
                return MaxTendonStressSIA(matPrestressSteel, setup);
            }

            return null;
        }
        #endregion

        #region Internal methods

        internal void MaterialsChanged()
        {
            OnPropertyChanged("Materials");
        }

        private void ExecuteMaterialCommand(object obj)
        {
            if (obj == null)
            {
                return;
            }

            // The command parameter is a string tag from the view. "FromMPRL" imports a material
            // into the project and selects it. "ToMPRL" exports the current material.
            if (obj.ToString() == "FromMPRL" && MprlControler != null)
            {
                object newItem = MprlControler.GetNewItemFromMPRL(typeof(IMatPrestressSteel), StructuralModel.ContainerStorage, true);
                if (newItem != null)
                {
                    Material = newItem as IMatPrestressSteel;
                    // This is raised explicitly, because the Material setter itself does not
                    // notify.
                    this.OnPropertyChanged("Material");
                }                                
            }

            if(obj.ToString() == "ToMPRL")
            {
                IMatPrestressSteel item = Material;
                if (item == null)
                {
                    return;
                }

                MprlElementData convertedToMpro = SMToMprlElementDataConverter.Convert(item);

                SyneLin.MprlEditor.Commands.AddMprlElementDataToUserDBCmd cmd = new SyneLin.MprlEditor.Commands.AddMprlElementDataToUserDBCmd();
                SyneLin.MprlEditor.Commands.AddMprlElementDataToUserDBCmdArg cmdArg = new SyneLin.MprlEditor.Commands.AddMprlElementDataToUserDBCmdArg();
                var prop = convertedToMpro.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.MaterialType");

                TableContainerType conainerType = TableContainerType.Unknown;

                // Only steel materials get a specific table type. All other materials are sent
                // with Unknown.
                if ((prop.Value).ToString() == MaterialType.SteelMaterial.ToString())
                {
                    conainerType = TableContainerType.SteelMaterialTable;
                }
                else //ignore in this version rest of other materials
                {
                    conainerType = TableContainerType.Unknown; //do nothing
                }

                cmdArg.MprlElement = convertedToMpro;
                cmdArg.ContainerType = conainerType;
                cmdArg.WindowOwner = null;

                cmd.Execute(cmdArg);
            }
        }

        private static double? MaxTendonStressEN(IMatPrestressSteel matPrestressSteel, ICalculationSetup setup)
        {
            GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN concSetupEn = setup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
            // The fallback coefficients are 0.8 and 0.9. For example, with Fpk = 1860 and Fp01k =
            // 1640 the limit is min(1488, 1476) = 1476.
            double coeffSigma0Min = (concSetupEn == null) ? 0.8 : concSetupEn.NA_5_10_2_1_1_K1();
            double coeffSigma0Max = (concSetupEn == null) ? 0.9 : concSetupEn.NA_5_10_2_1_1_K2();

            IMatPrestressSteelECEN steel = matPrestressSteel as IMatPrestressSteelECEN;
            if (steel != null)
            {
                return Math.Min(coeffSigma0Min * steel.Fpk, coeffSigma0Max * steel.Fp01k);
            }

            return null;
        }

        private static double? MaxTendonStressSIA(IMatPrestressSteel matPrestressSteel, ICalculationSetup setup)
        {
            GALVENO.Services.Setup.Concrete.SIA.IConcSetupSIA concSetupSia = setup as GALVENO.Services.Setup.Concrete.SIA.IConcSetupSIA;
            // The fallback is 0.75 times Fpk. For example, 0.75 × 1860 = 1395.
            double coeff = (concSetupSia == null) ? 0.75 : concSetupSia.CoeffSigmaPMax;

            IMatPrestressSteelSIA steel = matPrestressSteel as IMatPrestressSteelSIA;
            if (steel != null)
            {
                return coeff * steel.Fpk;
            }

            return null;
        }

        #endregion

        #region Result pane

        public CheckResult ResultBeforePrestressing
        {
            get
            {
                return resultBeforePrestressing;
            }
            set
            {
                if (value != resultBeforePrestressing)
                {
                    resultBeforePrestressing = value;
                    this.NotifyPropertyChanged("ResultBeforePrestressing");
                }
            }
        }

        public CheckResult ResultAfterPrestressing
        {
            get
            {
                return resultAfterPrestressing;
            }
            set
            {
                if (value != resultAfterPrestressing)
                {
                    resultAfterPrestressing = value;
                    this.NotifyPropertyChanged("ResultAfterPrestressing");
                }
            }
        }

        public Visibility VisibilityResultAfterPrestressing
        {
            get
            {
                return GetVisibilityResultAfterPrestressing();
            }
        }

        #endregion

        #region validation tendon geometry

        public BitmapImage IsGeometryValid
        {
            get
            {
                string packUri = "pack://application:,,,/GALVENO.ServicesPresentation;component/Images/";
                BitmapImage result = null;
                // Three icons are possible: invalid geometry, valid with a warning, or valid. The
                // warning check only runs when the geometry is valid.
                if (Tendon.Geometry.IsValid)
                {
                    if (IsGeometryWarning())
                    {
                        result = new BitmapImage(new Uri(packUri + "onebit_36.png"));
                    }
                    else
                    {
                        result = new BitmapImage(new Uri(packUri + "onebit_34.png"));
                    }
                }
                else
                {
                    result = new BitmapImage(new Uri(packUri + "onebit_35.png"));
                }
                return result;
            }
        }

        public string IsGeometryValidInfo
        {
            get
            {
                if (Tendon.Geometry.IsValid)
                {
                    return GetGeometryValidInfo();
                }
                else
                {
                    return Properties.Resources.NoValidGeometry;
                }
            }
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Method for update parent
        /// </summary>
        public void SetParent(TendonsViewModel parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Release instance
        /// </summary>
        public virtual void Release()
        {
            parent = null;

            // After Release the instance must not be used. Tendon, Parent and the model are null,
            // so most getters will throw or return empty values.
            tendon = null;
            parent = null;
            structuralModel = null;
            modeler = null;
        }

        /// <summary>
        /// Refresh tendon check and notify all property for grid
        /// </summary>
        public virtual void RefreshTendonCheck()
        {
        }

        /// <summary>
        /// Refresh tendon check without completely calculation of whole tendon, and notify all property for grid.
        /// </summary>
        public virtual void RefreshTendonCheckLite()
        {
        }

        /// <summary>
        /// Additional main property calculation.
        /// </summary>
        public virtual void AdditionalCheck()
        {
        }

        /// <summary>
        /// Notify all data for grid.
        /// </summary>
        public virtual void NotifyDataForGrid()
        {
            OnPropertyChanged("Name");
            OnPropertyChanged("Material");
            OnPropertyChanged("NumberOfStrand");
            OnPropertyChanged("NumberTendonInGroup");
            OnPropertyChanged("Indication");
            OnPropertyChanged("CheckValue");
        }

        /// <summary>
        /// Notify the values that are dependent on the tendon material
        /// </summary>
        public virtual void NotifyDataForGridMaterialDepended()
        {
            OnPropertyChanged("Material");
            OnPropertyChanged("CheckValue");
        }

        /// <summary>
        /// Notify all data for info about limite values.
        /// </summary>
        public virtual void NotifyLimitingValues()
        {
            OnPropertyChanged("LimitTendonStress");
        }

        /// <summary>
        /// Notify all data for grid.
        /// </summary>
        public virtual void NotifyAllDataForGrid()
        {
            // In WPF an empty property name means all properties changed, so every binding
            // re-reads.
            OnPropertyChanged("");
        }

        /// <summary>
        /// This function determines that the project has changed and notifies the change
        /// in the file and control but it does not execute the calculation.
        /// </summary>
        /// <param name="property">If null, then it is the case of any change. Otherwise, a change in a grid.</param>
        public void NotifyPropertyChanged(string property)
        {
            // Only a null name commits the structural model. A named property only raises the
            // notification.
            if (property == null)
            {
                structuralModel.Commit();
            }

            OnPropertyChanged(property);
        }
        #endregion

        protected virtual bool IsGeometryWarning()
        {
            return false;
        }

        protected virtual string GetGeometryValidInfo()
        {
            return Properties.Resources.Ok;
        }

        #region Private properties

        private ITendon tendon;
        private IStructuralModel structuralModel;
        private IModeler modeler;
        private TendonsViewModel parent;
        private TendonSourceGeometryViewModel sourceGeometry;
        private CheckResult resultAfterPrestressing = CheckResult.equal;
        private CheckResult resultBeforePrestressing = CheckResult.equal;

        #endregion
    }
}
