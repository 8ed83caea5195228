/*
 * Edits several pretensioned tendon groups in one form by merging their settings into single
 * editable values. SetDataFromSelectedTendons reads every unlocked tendon: a value shared by all
 * of them is kept, and a value that differs becomes null or default. After editing,
 * GetDataToTendons writes only the non-null values back to the unlocked tendons and then clears
 * the selection. The selected material's PropertyChanged event is subscribed while it is selected
 * so the stress limit is re-raised. That limit drives the check ratio of initial stress to maximum
 * tendon stress and the Pass, Fail or Invalid result.
 */
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Libraries.Prestress;
using System.Collections.Generic;
using System;
using System.Linq;
using GALVENO.Results.Checks;
using Math = System.Math;
using Prism.Commands;
using GALVENO.Services.Prestress;
using SyneLin.MprlEditor.Commands;
using System.Windows;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.StrIncrem;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel;
using StructuralModelTools.SupportForMprl;
using GALVENO.StructModel.Libraries.Material.ECEN;
using CI.ProjectData;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.StructModel.Libraries;

namespace GALVENO.UI.Services.Prestress
{
    class MultiPretensionedTendonDetailViewModel : CI.Common.NotifyPropertyChangedImpl
    {
        /// <summary>
        /// Both arguments are optional; a null project is filled in later by LimitTendonStress from
        /// the first selected tendon's main view model.
        /// </summary>
        internal MultiPretensionedTendonDetailViewModel(GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject project = null, GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler = null)
        {
            this.project = project;
            this.MprlControler = mprlControler;
            MaterialCommand = new DelegateCommand<object>(ExecuteMaterialCommand);
        }

        public IMprlItemToProjectControl MprlControler { get; private set; }

        public DelegateCommand<object> MaterialCommand { get; set; }

        #region Properties

        /// <summary>
        /// Each of these fields holds the merged value of the selected tendons, so null means
        /// either unset or differing between tendons.
        /// </summary>
        private IMatPrestressSteel material;
        private ILoadCase loadCase;
        private IStressingProcedureType stressingProcedure;
        private double? initialStressBegin;
        private double? fbpt;
        private double? fbpd;
        private IList<PretensionedTendonGroupViewModel> selectedTendons;
        private GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject project;

        #region General

        public IList<PretensionedTendonGroupViewModel> SelectedTendons
        {
            get { return selectedTendons; }
        }

        public IEnumerable<string> Names
        {
            get
            {
                return selectedTendons.Select(t => t.Name);
            }
        }

        /// <summary>
        /// The setter first unsubscribes from the old material and then assigns the new one. It
        /// clamps the initial stress to the new material's limit, raises the dependent properties
        /// and subscribes to the new material, in that order.
        /// </summary>
        public IMatPrestressSteel Material
        {
            get
            {
                return material;
            }
            set
            {
                if (material != value)
                {
                    if (material != null)
                    {
                        (material as CI.DataModel.ElementBase).PropertyChanged -= BondedTendonDetailViewModelPropertyChanged;
                    }
                    material = value;
                    OnPropertyChanged(nameof(Material));
                    // Runs after the assignment so MaxTendonStress sees the new material.
                    SetTendonStressing();
                    OnPropertyChanged(nameof(LimitTendonStress));
                    OnPropertyChanged(nameof(AnchorageStrengthTendonVisibility));
                    OnPropertyChanged(nameof(Fbpt));
                    OnPropertyChanged(nameof(Fbpd));
                    if (material != null)
                    {
                        (material as CI.DataModel.ElementBase).PropertyChanged += BondedTendonDetailViewModelPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// IMatPrestressSteel
        /// </summary>
        public IEnumerable<IMatPrestressSteel> Materials
        {
            // Builds a new list of every prestressing steel in the model's container on each read,
            // and returns null while no project or structural model is set.
            get
            {
                if (project == null || project.StructuralModel == null)
                {
                    return null;
                }
                return project.StructuralModel.ContainerStorage.GetContainer<IMatPrestressSteel>()
                    .GetElements()
                    .Values
                    .ToList();
            }
        }

        /// <summary>
        /// ILoadCase
        /// </summary>
        public ILoadCase LoadCase
        {
            get
            {
                return
                loadCase;
            }
            set
            {
                if (loadCase != value)
                {
                    loadCase = value;
                    OnPropertyChanged(nameof(LoadCase));
                }
            }
        }

        public string LoadCaseName
        {
            get
            {
                // The load case is cast to IModelItem to reach its name.
                if (loadCase != null)
                    return ((CI.DataModel.IModelItem)loadCase).Name;
                return string.Empty;
            }
        }

        /// <summary>
        /// IStressingProcedureType
        /// </summary>
        public IStressingProcedureType StressingProcedureType
        {
            get
            {
                return stressingProcedure;
            }
            set
            {
                if (stressingProcedure != value)
                {
                    stressingProcedure = value;
                    OnPropertyChanged(nameof(StressingProcedureType));
                }
            }
        }

        public IList<GALVENO.UI.Common.ValueDescriptionPair> StressingProcedureTypeList
        {
            get
            {
                // Uses the list of the first selected tendon, so the selection must not be empty
                // here.
                return selectedTendons.First().StressingProcedureTypeList;
            }
        }

        /// <summary>
        /// The InitialStressBegin setter ignores null input, so a mixed value stays null until a
        /// number is entered.
        /// </summary>
        [CI.DataModel.LimitingValues(0.0, 1e12)]
        public double? InitialStressBegin
        {
            get
            {
                return initialStressBegin;
            }
            set
            {
                if (value.HasValue && initialStressBegin != value.Value)
                {
                    initialStressBegin = value.Value;
                    OnPropertyChanged(nameof(InitialStressBegin));
                }
            }
        }

        /// <summary>
        /// Follows the same rule as InitialStressBegin: null input is ignored, so a mixed value
        /// stays null.
        /// </summary>
        [CI.DataModel.LimitingValues(0.0, 1e12)]
        public double? Fbpt
        {
            get
            {
                return fbpt;
            }
            set
            {
                if (value.HasValue && fbpt != value.Value)
                {
                    fbpt = value.Value;
                    OnPropertyChanged(nameof(Fbpt));
                }
            }
        }

        /// <summary>
        /// Null input is ignored here as well.
        /// </summary>
        [CI.DataModel.LimitingValues(0.0, 1e12)]
        public double? Fbpd
        {
            get
            {
                return fbpd;
            }
            set
            {
                if (value.HasValue && fbpd != value.Value)
                {
                    fbpd = value.Value;
                    OnPropertyChanged(nameof(Fbpd));
                }
            }
        }

        public double? LimitTendonStress
        {
            get
            {
                // Only the first selected tendon is used, to reach the project when none was
                // supplied.
                PretensionedTendonGroupViewModel t = selectedTendons.FirstOrDefault();
                if (t == null)
                {
                    return null;
                }
                if (project == null)
                {
                    if (t.Parent == null || t.Parent.MainViewModel == null)
                    {
                        return null;
                    }
                    // Caches the project in the field, so later reads skip this lookup.
                    project = t.Parent.MainViewModel.Project;
                }
                // The limit depends on both the current material and the project's concrete setup.
                return TendonViewModel.MaxTendonStress(material, project.ConcreteSetup);
            }
            // Any value assigned to this property is discarded; it is computed on every read.
            set { }
        }

        public string LimitTendonStressTT
        {
            get
            {
                // Picks the tooltip text by the material's code family, Eurocode or SIA; any other
                // or missing material gives null.
                if (material != null)
                {
                    if (material is IMatPrestressSteelECEN)
                    {
                        return Properties.Resources.LimitTendonStressEc2TT;
                    }
                    if (material is IMatPrestressSteelSIA)
                    {
                        return Properties.Resources.LimitTendonStressSIATT;
                    }
                }
                return null;
            }
        }

        public double InitialStress
        {
            get
            {
                // A mixed or unset initial stress reads as 0.
                if (!InitialStressBegin.HasValue)
                {
                    return 0;
                }
                return InitialStressBegin.Value;
            }
        }

        public double CheckValue
        {
            get
            {
                // IsCalculated requires a limit greater than zero, which keeps the division below
                // from dividing by zero. Example: 1200 / 1500 = 0.8.
                if (IsCalculated)
                {
                    if (!InitialStressBegin.HasValue)
                    {
                        return 0;
                    }
                    return InitialStressBegin.Value / LimitTendonStress.Value;
                }
                return 0;
            }
        }

        public CheckResult Result
        {
            get
            {
                if (!IsCalculated)
                {
                    return CheckResult.Invalid;
                }
                // A ratio above 1.0 fails. Example: 1600 / 1500 ≈ 1.07 gives Fail, and 0.8 gives
                // Pass.
                return ((GALVENO.Extension.IsGreater(CheckValue, 1.0)) ? CheckResult.Fail : CheckResult.Pass);
            }
        }

        public bool IsCalculated
        {
            get
            {
                // A missing or non-positive limit means no check is possible.
                if (LimitTendonStress.HasValue)
                    return GALVENO.Extension.IsGreater(LimitTendonStress.Value, 0.0);
                return false;
            }
        }

        #endregion

        #region Material
        public double? Area
        {
            get
            {
                if (Material != null)
                {
                    return Material.Area;
                }
                return null;
            }
        }

        public double? Diameter
        {
            get
            {
                if (Area != null)
                {
                    // Converts a circular cross-section area to its diameter, d = √(4A/π).
                    // Example: A = 100 gives d ≈ 11.28.
                    return Math.Sqrt(4.0 * Area.Value / Math.PI);
                }
                return null;
            }
        }

        #endregion

        #region Anchorage strength
        public bool AnchorageStrengthTendonVisibility
        {
            get
            {
                // Shown only where anchorage strength applies, and then only for materials with an
                // area above 1e-4 or of type GEWI.
                return AnchorageStrengthVisibility && Material != null && (GALVENO.Extension.IsGreater(Material.Area, 1.0e-4) || (Material as IMatPrestressSteelECEN).Type == PrestressSteelType.GEWI);
            }
        }

        public bool AnchorageStrengthVisibility
        {
            get
            {
                // Anchorage strength applies only to Eurocode projects that use the CZ3 national
                // annex.
                if (project != null && project.ProjectData.Code == CountryCode.EN)
                {
                    IProjectDataEc projData = project.ProjectData.CodeDependentData as IProjectDataEc;
                    if (projData != null && projData.AnnexCode == NationalAnnexCode.CZ3)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Fields are set directly rather than through the property setters, so no change
        /// notifications are raised and no clamping happens here. Locked tendons are skipped. If
        /// every tendon is locked, the fields keep their previous values.
        /// </summary>
        public void SetDataFromSelectedTendons(IList<PretensionedTendonGroupViewModel> pretensionedTendons, bool noEdit)
        {
            selectedTendons = pretensionedTendons;
            if (material != null)
            {
                (material as CI.DataModel.ElementBase).PropertyChanged -= BondedTendonDetailViewModelPropertyChanged;
            }
            // Stays true until the first unlocked tendon seeds the fields; later tendons only
            // compare against it.
            bool firstOrOneTendon = true;
            foreach (PretensionedTendonGroupViewModel t in selectedTendons)
            {
                if (t.Tendon.Locked == Locked.None)
                {
                    ITendonCalculationData tendonData = t.Tendon as ITendonCalculationData;
                    _ = t.StressingProcedureTypeList.FirstOrDefault().Key;
                    if (firstOrOneTendon)
                    {
                        material = t.Tendon.Material;
                        loadCase = t.Tendon.LoadCase;
                        initialStressBegin = tendonData.InitialStressBegin;
                        // Fbpt and Fbpd exist only on tendons that carry the EN pretensioned
                        // attribute.
                        IPretensionedTendonGroupDataEN pretensionedTendonData = t.GetPretensionedTendonAttribute();
                        if (pretensionedTendonData != null)
                        {
                            fbpt = pretensionedTendonData.Fbpt;
                            fbpd = pretensionedTendonData.Fbpd;
                        }
                    }
                    else
                    {
                        // Example: if two tendons use steel A and a third uses steel B, material
                        // becomes null, and a later tendon with A cannot restore it.
                        material = AssignObject(material, t.Tendon.Material);
                        loadCase = AssignObject(loadCase, t.Tendon.LoadCase);
                        // Example: 1400 and 1400 stay 1400, while 1400 followed by 1350 gives
                        // null, which then stays null.
                        AssignValue(ref initialStressBegin, tendonData.InitialStressBegin);
                        IPretensionedTendonGroupDataEN pretensionedTendonData = t.GetPretensionedTendonAttribute();
                        if (pretensionedTendonData != null)
                        {
                            AssignValue(ref fbpt, pretensionedTendonData.Fbpt);
                            AssignValue(ref fbpd, pretensionedTendonData.Fbpd);
                        }
                    }
                    firstOrOneTendon = false;
                }
            }
            if (material != null)
            {
                (material as CI.DataModel.ElementBase).PropertyChanged += BondedTendonDetailViewModelPropertyChanged;
            }
        }

        /// <summary>
        /// Writes the edited values into every unlocked tendon. Null fields leave each tendon's own
        /// value untouched, so mixed values survive. Returns the former selection and sets it to
        /// null, and the material is left unsubscribed.
        /// </summary>
        public IEnumerable<PretensionedTendonGroupViewModel> GetDataToTendons()
        {
            if (material != null)
            {
                (material as CI.DataModel.ElementBase).PropertyChanged -= BondedTendonDetailViewModelPropertyChanged;
            }
            foreach (PretensionedTendonGroupViewModel t in selectedTendons)
            {
                if (t.Tendon.Locked == Locked.None)
                {
                    ITendon tendon = t.Tendon;
                    tendon.Material = SetValue(tendon.Material, material);
                    tendon.LoadCase = SetValue(tendon.LoadCase, loadCase);
                    ITendonCalculationData tendonData = tendon as ITendonCalculationData;
                    tendonData.InitialStressBegin = SetValue(tendonData.InitialStressBegin, initialStressBegin);
                    IPretensionedTendonGroupDataEN pretensionedTendonData = t.GetPretensionedTendonAttribute();
                    if (pretensionedTendonData != null)
                    {
                        pretensionedTendonData.Fbpt = SetValue(pretensionedTendonData.Fbpt, fbpt);
                        pretensionedTendonData.Fbpd = SetValue(pretensionedTendonData.Fbpd, fbpd);
                    }
                }
            }
            IList<PretensionedTendonGroupViewModel> backUp = selectedTendons;
            selectedTendons = null;
            return backUp;
        }

        /// <summary>
        /// Keeps a only while it equals b. A null a stays null, so one mismatch clears the merged
        /// object for good.
        /// </summary>
        T AssignObject<T>(T a, T b)
        {
            if (a != null && !a.Equals(b))
            {
                return default(T);
            }
            return a;
        }

        /// <summary>
        /// Nulls the merged value on the first mismatch. A null a is left unchanged.
        /// </summary>
        private void AssignValue<T>(ref T? a, T b) where T : struct
        {
            if (a != null)
            {
                if (!a.Value.Equals(b))
                {
                    a = null;
                }
            }
        }

        /// <summary>
        /// Uses the edited value when one exists, otherwise keeps the tendon's current value.
        /// </summary>
        T SetValue<T>(T a, T? b) where T : struct
        {
            if (b.HasValue)
            {
                return b.Value;
            }
            return a;
        }

        /// <summary>
        /// Reference-type variant: a null edited value keeps the tendon's own object.
        /// </summary>
        T SetValue<T>(T a, T b)
        {
            if (b != null)
            {
                return b;
            }
            return a;
        }

        /// <summary>
        /// Lowers the initial stress to the limit when it is higher. Example: limit 1395 and
        /// initial 1500 give 1395. A mixed (null) stress or a missing limit leaves it unchanged.
        /// The new value is set through the property so its change is raised.
        /// </summary>
        internal void SetTendonStressing()
        {
            double? limit = LimitTendonStress;
            if (limit.HasValue && initialStressBegin.HasValue)
            {
                InitialStressBegin = Math.Min(limit.Value, initialStressBegin.Value);
            }
        }

        /// <summary>
        /// Any change on the subscribed material may change the limit, so the limit is re-raised.
        /// </summary>
        void BondedTendonDetailViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("LimitTendonStress");
        }

        private void ExecuteMaterialCommand(object obj)
        {
            if (obj == null) return;
            // FromMPRL brings a new prestressing steel from the library into the model's container
            // storage. Materials is refreshed before the new item is selected, so the item is
            // already in the list when Material changes.
            if (obj.ToString() == "FromMPRL")
            {
                if(MprlControler != null)
                {
                    object newItemFromMPRL = MprlControler.GetNewItemFromMPRL(typeof(IMatPrestressSteel), project.StructuralModel.ContainerStorage, true);
                    if(newItemFromMPRL != null)
                    {
                        OnPropertyChanged(nameof(Materials));
                        Material = newItemFromMPRL as IMatPrestressSteel;
                        OnPropertyChanged(nameof(Material));
                    }
                }
            }

            // ToMPRL converts the current material and adds it to the user database.
            // MaterialSteelBar is the default container, and PrestressingSteel is used when the
            // MaterialType descriptor says prestressing steel.
            if (obj.ToString() == "ToMPRL")
            {
                IMatPrestressSteel prestressSteel = Material;
                if (prestressSteel == null) return;

                MprlElementData mprlElementData = SMToMprlElementDataConverter.Convert((CI.DataModel.IModelItem)prestressSteel);
                AddMprlElementDataToUserDBCmd cmd = new AddMprlElementDataToUserDBCmd();

                PropertyDescriptor type = mprlElementData.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.MaterialType");
                TableContainerType containerType = TableContainerType.MaterialSteelBar;
                if (type.Value.ToString() == MaterialType.PrestressingSteel.ToString())
                {
                    containerType = TableContainerType.PrestressingSteel;
                }
                AddMprlElementDataToUserDBCmdArg arg = new AddMprlElementDataToUserDBCmdArg();
                arg.MprlElement = mprlElementData;
                arg.ContainerType = containerType;
                // No owner window is given to the command.
                arg.WindowOwner = null;
                cmd.Execute(arg);
            }
        }

        #endregion

    }
}
