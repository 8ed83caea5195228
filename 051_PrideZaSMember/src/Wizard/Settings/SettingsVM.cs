/*
 * Wraps a WizardSettings object so the wizard's settings screen can bind to it, and opens library
 * managers so the user can swap materials, bolt assemblies and the cross-section. Each property
 * reads and writes the wrapped settings directly and then raises change notifications. Changing
 * steel, concrete or the cross-section also tells the parent wizard view model to invalidate its
 * design. The three commands open manager dialogs whose callbacks write the chosen item back
 * through these same setters, so notification and invalidation happen the same way as for a direct
 * edit. SetModel can swap the wrapped settings at any time, and later reads and writes then go to
 * the new object.
 */
using CI.Common;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using PrideZa.SMember.Wizard.ViewModels;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace PrideZa.SMember.Wizard.Settings
{
	/// <summary>
	/// Setting viewmodel
	/// </summary>
	public class SettingsVM : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// The settings object that every property reads and writes; GetModel hands out this same
        /// reference, so edits made here are visible to the caller.
        /// </summary>
        private WizardSettings mySettings;
        /// <summary>
        /// Parent wizard view model, used to invalidate the design and to read its code type and
        /// project units when the cross-section manager opens.
        /// </summary>
        private WizardViewModel myParent;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="parent">Parent</param>
        public SettingsVM(WizardSettings settings, WizardViewModel parent)
        {
            this.mySettings = settings;
            this.myParent = parent;

            // The material command takes a string parameter naming the property to exchange, such
            // as "DefaultConcrete"; the two other commands take no parameter.
            this.ExchangeMaterialCommand = new DelegateCommand<string>(this.OnExchangeMaterial);
            this.ExchangeBoltAssemblyCommand = new DelegateCommand(this.OnExchangeBoltAssembly);
            this.ExchangeCssCommand = new DelegateCommand(this.OnExchangeCSS);
        }

        /// <summary>
        /// Gets
        /// </summary>
        public ICommand ExchangeMaterialCommand { get; private set; }

        /// <summary>
        /// Gets
        /// </summary>
        public DelegateCommand ExchangeBoltAssemblyCommand { get; private set; }

        /// <summary>
        /// Gets the command for changing css
        /// </summary>
        public DelegateCommand ExchangeCssCommand { get; private set; }

        /// <summary>
        /// Gets or sets setting name
        /// </summary>
        public string Name
        {
            get { return this.mySettings.Name; }
            set { this.mySettings.Name = value; this.NotifyPropertyChanged(nameof(this.Name)); }
        }

        /// <summary>
        /// Gets or sets description
        /// </summary>
        public string Description
        {
            get { return this.mySettings.TextDescription; }
            set { this.mySettings.TextDescription = value; this.NotifyPropertyChanged(nameof(this.Description)); }
        }

        /// <summary>
        /// Gets or sets Code type
        /// </summary>
        public CodeType DesignCode
        {
            get
            {
                return this.mySettings.DesignCode;
            }

            set
            {
                this.mySettings.DesignCode = value;
                this.NotifyPropertyChanged(nameof(this.DesignCode));
                // DesignWorkingTimeCollection is computed from the design code and national annex,
                // so it is re-announced whenever either of them changes.
                this.NotifyPropertyChanged(nameof(this.DesignWorkingTimeCollection));
            }
        }

        /// <summary>
        /// Gets or sets National annex
        /// </summary>
        public GALVENO.Services.Setup.NationalAnnexCode NationalAnnex
        {
            get
            {
                return this.mySettings.NationalAnnex;
            }

            set
            {
                this.mySettings.NationalAnnex = value;
                this.NotifyPropertyChanged(nameof(this.NationalAnnex));
                this.NotifyPropertyChanged(nameof(this.DesignWorkingTimeCollection));
            }
        }

        /// <summary>
        /// Gets or sets default steel
        /// </summary>
        public MaterialData DefaultSteel
        {
            get
            {
                return this.mySettings.DefaultSteel;
            }

            set
            {
                this.mySettings.DefaultSteel = value;
                // Steel, concrete and cross-section changes invalidate the parent's design;
                // welding material, reinforcement and bolt assembly changes only raise a
                // notification.
                this.myParent.InvalidateDesign(false);
                this.NotifyPropertyChanged(nameof(this.DefaultSteel));
            }
        }

        /// <summary>
        /// Gets or sets default concrete
        /// </summary>
        public MaterialData DefaultConcrete
        {
            get
            {
                return this.mySettings.DefaultConcrete;
            }

            set
            {
                this.mySettings.DefaultConcrete = value;
                this.myParent.InvalidateDesign(false);
                this.NotifyPropertyChanged(nameof(this.DefaultConcrete));
            }
        }

        /// <summary>
        /// Gets or sets default welding material
        /// </summary>
        public MaterialData DefaultWeldingMaterial
        {
            get
            {
                return this.mySettings.DefaultWeldingMaterial;
            }

            set
            {
                this.mySettings.DefaultWeldingMaterial = value;
                this.NotifyPropertyChanged(nameof(this.DefaultWeldingMaterial));
            }
        }

        /// <summary>
        /// Gets or sets default reinforcement
        /// </summary>
        public MaterialData DefaultReinforcement
        {
            get
            {
                return this.mySettings.DefaultReinforcement;
            }

            set
            {
                this.mySettings.DefaultReinforcement = value;
                this.NotifyPropertyChanged(nameof(this.DefaultReinforcement));
            }
        }

        /// <summary>
        /// Gets or sets default bolt assembly
        /// </summary>
        public FastenerMprlData DefaultBoltAssembly
        {
            get
            {
                return this.mySettings.DefaultBoltAssembly;
            }

            set
            {
                this.mySettings.DefaultBoltAssembly = value;
                this.NotifyPropertyChanged(nameof(this.DefaultBoltAssembly));
            }
        }

        /// <summary>
        /// Gets or sets default css
        /// </summary>
        public CrossSectionData DefaultCss
        {
            get
            {
                return this.mySettings.DefaultCss;
            }

            set
            {
                this.mySettings.DefaultCss = value;
                this.myParent.InvalidateDesign(false);
                this.NotifyPropertyChanged(nameof(this.DefaultCss));
            }
        }

        /// <summary>
        /// Gets or sets if fatigue is enabled
        /// </summary>
        public bool EnableFatigue
        {
            get
            {
                return this.mySettings.EnableFatigue;
            }

            set
            {
                this.mySettings.EnableFatigue = value;
                this.NotifyPropertyChanged(nameof(this.EnableFatigue));
            }
        }

        /// <summary>
        /// Gets or sets if fire resistance is enabled
        /// </summary>
        public bool EnableFireResistance
        {
            get
            {
                return this.mySettings.EnableFireResistance;
            }

            set
            {
                this.mySettings.EnableFireResistance = value;
                this.NotifyPropertyChanged(nameof(this.EnableFireResistance));
            }
        }

        /// <summary>
        /// Gets collection of possible workng times
        /// </summary>
        public IList<int> DesignWorkingTimeCollection
        {
            get
            {
                // Recomputed from the current code and annex on every read; nothing is cached,
                // which is why the code and annex setters notify this property too.
                return FireResistanceHelper.GetDesignWorkingTimes(
                    CodeTypeConverter.Convert(this.mySettings.DesignCode),
                    this.mySettings.NationalAnnex);
            }
        }

        /// <summary>
        /// Gets or sets design working time for fire resistance design
        /// </summary>
        public int DesignWorkingTime
        {
            get
            {
                return this.mySettings.DesignWorkingTime;
            }

            set
            {
                this.mySettings.DesignWorkingTime = value;
                this.NotifyPropertyChanged(nameof(this.DesignWorkingTime));
            }
        }

        /// <summary>
        /// Gets or sets relative humidity
        /// </summary>
        public double RelativeHumidity
        {
            get
            {
                return this.mySettings.RelativeHumidity;
            }

            set
            {
                this.mySettings.RelativeHumidity = value;
                this.NotifyPropertyChanged(nameof(this.RelativeHumidity));
            }
        }

        /// <summary>
        /// Gets model
        /// </summary>
        /// <returns>Returns model</returns>
        public WizardSettings GetModel()
        {
            // Returns the live settings instance, not a snapshot.
            return this.mySettings;
        }

        /// <summary>
        /// Sets model
        /// </summary>
        /// <param name="settings">Settings</param>
        public void SetModel(WizardSettings settings)
        {
            this.mySettings = settings;
            // Only the backing reference changes here, with a single notification; the parent
            // design is not invalidated as it is by the individual material setters.
            this.NotifyPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Handle Exchange material
        /// </summary>
        /// <param name="param">param</param>
        private void OnExchangeMaterial(string param)
        {
            // Steel is the fallback: any parameter that matches none of the cases below opens the
            // manager with the default steel. The write-back switch then matches no case for that
            // parameter, so the choice is discarded.
            MaterialData mdata = this.DefaultSteel;

            switch (param)
            {
                case nameof(this.DefaultConcrete):
                    mdata = this.DefaultConcrete;
                    break;
                case nameof(this.DefaultWeldingMaterial):
                    mdata = this.DefaultWeldingMaterial;
                    break;
                case nameof(this.DefaultReinforcement):
                    mdata = this.DefaultReinforcement;
                    break;
                default:
                    break;
            }

            // Opens the material manager on the current material; the callback runs with the
            // chosen material, or with null, which is ignored.
            MprlManagerHelper.OpenMaterialManager(
                mdata.ToMprlMaterial(),
                (ret) =>
                {
                    if (ret != null)
                    {
                        // The returned material takes the Id of the material being replaced, so
                        // the slot keeps its identity while its data changes. For example, if
                        // DefaultConcrete has Id 5, the new MaterialData also gets Id 5 before
                        // SetData copies the other values into it.
                        ret.Id = mdata.ToMprlMaterial().Id;
                        var matData = new MaterialData();
                        matData.Id = mdata.ToMprlMaterial().Id;
                        MaterialTypeHelper.SetData(matData, ret);
                        mdata = matData;

                        // Writes back through the public setter that matches the command
                        // parameter, so the usual notification and any design invalidation take
                        // place.
                        switch (param)
                        {
                            case nameof(this.DefaultSteel):
                                this.DefaultSteel = mdata;
                                break;
                            case nameof(this.DefaultConcrete):
                                this.DefaultConcrete = mdata;
                                break;
                            case nameof(this.DefaultWeldingMaterial):
                                this.DefaultWeldingMaterial = mdata;
                                break;
                            case nameof(this.DefaultReinforcement):
                                this.DefaultReinforcement = mdata;
                                break;
                            default:
                                break;
                        }
                    }
                },
                closeOnOk: false);
        }

        /// <summary>
        /// OnExchangeBoltAssembly
        /// </summary>
        private void OnExchangeBoltAssembly()
        {
            // The bolt assembly manager's callback assigns the chosen assembly only when it is not
            // null; the setter raises a notification but does not invalidate the design.
            MprlManagerHelper.OpenBoltAssemblyManager(
                this.DefaultBoltAssembly,
                (id) =>
                {
                    if (id != null)
                    {
                        this.DefaultBoltAssembly = id;
                    }
                },
                closeOnOk: false);
        }

        /// <summary>
        /// OnExchangeCSS
        /// </summary>
        private void OnExchangeCSS()
        {
            // Unit data passed later to the cross-section manager as library units, beside the
            // parent's project units.
            var unitsData = UnitsHelper.CreateUnitsFromIdea();

            Dictionary<int, MaterialData> materialData;
            // Only one material goes into the dictionary: the default concrete under key 2 when
            // the parent's code type equals MaterialType.Concrete, otherwise the default steel
            // under key 1.
            if (this.myParent.CodeType == MaterialType.Concrete)
            {
                materialData = new Dictionary<int, MaterialData>
                {
                    { 2, this.DefaultConcrete },
                };
            }
            else
            {
                materialData = new Dictionary<int, MaterialData>
                {
                    { 1, this.DefaultSteel },
                };
            }

            // Builds the data for the cross-section manager from a fresh library connection, the
            // material dictionary above, the "WizardSettings" string and true.
            var data = MultiMatDiWrapper.CreateData(Library.OpenConnection(), materialData, "WizardSettings", true);

            // Two boolean flags read from PropertyNameRegistry by index; below they decide which
            // material flag is added to the filter.
            bool useDefaultSteel = PropertyNameRegistry.Property(29);
            bool useDefaultConcrete = PropertyNameRegistry.Property(12);

            CssTypeFilter cssFilter = new CssTypeFilter();
            // The filter always includes MaterialType.Other; at most one more flag is ORed in
            // below.
            cssFilter.MaterialFilter = MaterialType.Other;

            // Steel is added only for a steel parent with the first flag set. Concrete is added
            // only when the parent is not steel, the second flag is set and the design code is
            // EN1993_2005. In any other case the filter stays at Other alone.
            if (this.myParent.CodeType == MaterialType.Steel)
            {
                if (useDefaultSteel)
                {
                    cssFilter.MaterialFilter |= MaterialType.Steel;
                }
            }
            else
            {
                if (useDefaultConcrete)
                {
                    if (this.mySettings.DesignCode == CodeType.EN1993_2005)
                    {
                        cssFilter.MaterialFilter |= MaterialType.Concrete;
                    }
                }
            }

            MprlManagerHelper.OpenCrossSectionManager(
                cssFilter,
                (mtype) =>
                {
                    // Material provider for the manager: concrete types get the default concrete,
                    // and every other type, Other included, gets the default steel.
                    if (mtype != MaterialType.Concrete)
                    {
                        return MaterialTypeHelper.ToMprlMaterial(this.DefaultSteel);
                    }
                    else
                    {
                        return MaterialTypeHelper.ToMprlMaterial(this.DefaultConcrete);
                    }
                },
                data,
                UnitsHelper.ToLibraryUnits(unitsData.Units),
                this.myParent.ProjectUnits,
                (css) =>
                {
                    // Whatever the manager returns is routed through UpdateCSS, which ignores
                    // null.
                    this.UpdateCSS(css);
                },
                closeOnOk: false);
        }

        /// <summary>
        /// Update CSS from opened repository with updated material
        /// </summary>
        /// <param name="css">css</param>
        private void UpdateCSS(CrossSectionData css)
        {
            // A null result leaves the settings and the design untouched.
            if (css != null)
            {
                var matMprlList = css.GetMaterials();

                // The first material of the cross-section decides which branch runs;
                // Enumerable.First throws if the cross-section reports no materials.
                var materialType = matMprlList.First().GetMaterialType();
                switch (materialType)
                {
                    case MaterialType.Concrete:
                        {
                            // As with material exchange, the returned concrete is stored under the
                            // Id of the current default concrete. Assigning DefaultConcrete
                            // invalidates the design and notifies before the cross-section is
                            // changed.
                            int id = this.DefaultConcrete.Id;
                            var mprlMaterial = matMprlList.First();
                            mprlMaterial.Id = id;
                            var matData = new MaterialData();
                            matData.Id = id;
                            MaterialTypeHelper.SetData(matData, mprlMaterial);
                            this.DefaultConcrete = matData;
                            // The cross-section's material is replaced with the now-updated
                            // default concrete, so the section and the settings refer to the same
                            // concrete.
                            CrossSectionData.ReplaceMaterial(css, this.DefaultConcrete.ToMprlMaterial(), true);
                        }

                        break;
                    case MaterialType.Steel:
                        {
                            // For steel, the section takes the existing default steel and the
                            // settings' steel is not changed. Any other material type skips both
                            // branches and the section is stored as returned.
                            CrossSectionData.ReplaceMaterial(css, this.DefaultSteel.ToMprlMaterial(), true);
                        }

                        break;
                }

                // The DefaultCss setter already invalidates the design, and the next line
                // invalidates it once more after the assignment.
                this.DefaultCss = css;
                this.myParent.InvalidateDesign(false);
            }
        }
    }
}
