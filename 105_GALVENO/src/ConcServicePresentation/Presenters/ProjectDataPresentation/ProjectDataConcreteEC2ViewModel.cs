/*
 * Presents the concrete project settings for the EN code family to a bound WPF view, reading and
 * writing straight through the project data's EC2 concrete interface and its EC code-dependent
 * data instead of keeping copies. Changing the annex code or the part 2 flag raises notifications
 * for every dependent property and rebuilds the annex button image and text and the list of
 * offered design working lives, resetting the stored life to 50 when it is no longer offered.
 * Enable and visibility flags come from the functionality list of the IRcsModeler, and the
 * material lists come from passing storage containers through EN filters. Both constructors attach
 * a handler to the exposure classes data's PropertyChanged, which stays attached until Release is
 * called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Imaging;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Common.Results;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.WsResources.Properties;
using GALVENO.UI.Services;
using GALVENO.UI.StructModel.Libraries.Material.Filter;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// View model for the presenter with concrete data in EN
    /// </summary>
    public class ProjectDataConcreteEC2ViewModel : ProjectDataConcreteViewModel
    {
        
        #region Constructors

        /// <summary>
        /// Constructs the objects with the specified concrete project data
        /// </summary>
        /// <param name="projectDataConcrete"></param>
        /// <param name="projectData"></param>
        /// <param name="contStorage"></param>
        /// <param name="rcsModeler"></param>
        /// <param name="mprlControler"></param>
        public ProjectDataConcreteEC2ViewModel(IProjectDataConcrete projectDataConcrete, IProjectData projectData,
                                               IContainerStorage contStorage,
                                               IRcsModeler rcsModeler, IMprlItemToProjectControl mprlControler)
            : base(projectDataConcrete, projectData, contStorage, mprlControler)
        {
            // Defaults to allowing annex changes, but IsAllowedChangeNatCodeSetting still returns
            // false while MATERIAL_CATALOG is among the functionality items.
            isAllowedChangeNatCodeSetting = true;
            NAButtonVisible = true;
            // These two calls read AnnexCode from ProjectData, so they must run after the base
            // constructor has stored it. Both throw NotSupportedException for an annex code they
            // do not list. SetDesignWorkingLife may also write to the project data: for example, a
            // stored life of 80 with the EN annex is reset to 50 while the view model is being
            // built.
            SetNAFlag();
            SetDesignWorkingLife();
            // Neither call above uses RcsModeler. Every enable or visibility property calls its
            // GetFunctionality, so it must be non-null before the view binds.
            RcsModeler = rcsModeler;
            (ProjectDataConcrete as IProjectDataConcreteEc2).ExposureClassesData.PropertyChanged -= ExposureClassesData_PropertyChanged;
            (ProjectDataConcrete as IProjectDataConcreteEc2).ExposureClassesData.PropertyChanged += ExposureClassesData_PropertyChanged;
        }

        /// <summary>
        /// Constructs all objects by copying the specified view model data
        /// </summary>
        /// <param name="source"></param>
        public ProjectDataConcreteEC2ViewModel(ProjectDataConcreteEC2ViewModel source)
            :base(source)
        {
            // The copy takes the flag and button visibility as they stand. It gets its own
            // RcsModeler holding a new list built from the source's functionality items, so
            // editing one list does not change the other.
            isAllowedChangeNatCodeSetting = source.isAllowedChangeNatCodeSetting;
            NAButtonVisible = source.NAButtonVisible;
            RcsModeler = new RcsModeler
            {
                Functionality = new List<RcsFuncion>(source.RcsModeler.GetFunctionality())
            };
            // The annex image, text and working life list are rebuilt from the copied data rather
            // than taken from the source, and the stored working life can be reset to 50 here just
            // as in the first constructor.
            SetNAFlag();
            SetDesignWorkingLife();
            (ProjectDataConcrete as IProjectDataConcreteEc2).ExposureClassesData.PropertyChanged -= ExposureClassesData_PropertyChanged;
            (ProjectDataConcrete as IProjectDataConcreteEc2).ExposureClassesData.PropertyChanged += ExposureClassesData_PropertyChanged;
        }

        #endregion
        
        /// <summary>
        /// Gets or sets the exposure classes data wrapped by this view model
        /// </summary>
        public IExposureClassesDataEc2 ExposureClassesData
        {
            // Every EC2-specific member casts ProjectDataConcrete with as, so the data given to
            // the base must implement IProjectDataConcreteEc2 or these accesses fail with a null
            // reference.
            get { return (ProjectDataConcrete as IProjectDataConcreteEc2).ExposureClassesData; }
            set 
            { 
                (ProjectDataConcrete as IProjectDataConcreteEc2).ExposureClassesData = value;
                // The concrete material filter reads the maximum exposure class, so the concrete
                // list, its selection and its default are renotified whenever the exposure data is
                // replaced.
                OnPropertyChanged("ExposureClasses");
                OnPropertyChanged("ConcreteMaterialSource");
                OnPropertyChanged("SelectedNameConcrete");
                OnPropertyChanged("DefaultMaterialConcrete");
            }
        }

        #region [A] Description of code-related settings.

        // Always has EN europe ones, the rest corresponds to the National Annex
        public string TextCodeEN1992_1_1
        {
            get
            {
                return Resources.EN_1992_1_1;
            }
        }

        /// <summary>
        /// Returns the annex resource for part 1-1. It covers every annex that SetNAFlag accepts
        /// except EN, which gives an empty string, as does any value not listed.
        /// </summary>
        public string TextAnnexEN1992_1_1
        {
            get 
            {
                switch ((ProjectData.CodeDependentData as IProjectDataEc).AnnexCode)
                {
                    case NationalAnnexCode.Austria:
                        return Resources.EN_1992_1_1_ONORM;
                    case NationalAnnexCode.Belgium:
                        return Resources.EN_1992_1_1_NBN;
                    case NationalAnnexCode.Czech:
                        return Resources.EN_1992_1_1_CSN;
                    case NationalAnnexCode.Dutch:
                        return Resources.EN_1992_1_1_NEN;
                    case NationalAnnexCode.Germany:
                        return Resources.EN_1992_1_1_DIN;
                    case NationalAnnexCode.Poland:
                        return Resources.EN_1992_1_1_PN;
                    case NationalAnnexCode.Singapore:
                        return Resources.EN_1992_1_1_SS;
                    case NationalAnnexCode.Slovak:
                        return Resources.EN_1992_1_1_STN;
                    case NationalAnnexCode.UnitedKingdom:
                        return Resources.EN_1992_1_1_BS;
                    case NationalAnnexCode.EN:
                    default:
                        return string.Empty;
                }
            }
        }
        
        public string TextCodeEN1992_2
        {
            get 
            {
                return Resources.EN_1992_2;
            }
        }

        /// <summary>
        /// Only six annexes have a part 2 text. For Poland, Singapore, the United Kingdom and EN
        /// this returns an empty string, and GetCodeName then leaves out the part 2 annex suffix.
        /// </summary>
        public string TextAnnexEN1992_2
        {
            get 
            {
                switch ((ProjectData.CodeDependentData as IProjectDataEc).AnnexCode)
                {
                    case NationalAnnexCode.Austria:
                        return Resources.EN_1992_2_ONORM;
                    case NationalAnnexCode.Belgium:
                        return Resources.EN_1992_2_NBN;
                    case NationalAnnexCode.Czech:
                        return Resources.EN_1992_2_CSN;
                    case NationalAnnexCode.Dutch:
                        return Resources.EN_1992_2_NEN;
                    case NationalAnnexCode.Germany:
                        return Resources.EN_1992_2_DIN;
                    case NationalAnnexCode.Slovak:
                        return Resources.EN_1992_2_STN;
                    case NationalAnnexCode.EN:
                    default:
                        return string.Empty;
                }
            }
        }
        
        public string TextCodeEN1992_3
        {
            get 
            {
                return Resources.EN_1992_3;
            }
        }

        /// <summary>
        /// Only the Czech and Slovak annexes have a part 3 text; all others return an empty string.
        /// </summary>
        public string TextAnnexEN1992_3
        {
            get 
            {
                switch ((ProjectData.CodeDependentData as IProjectDataEc).AnnexCode)
                {
                    case NationalAnnexCode.Czech:
                        return Resources.EN_1992_3_CSN;
                    case NationalAnnexCode.Slovak:
                        return Resources.EN_1992_3_STN;
                    case NationalAnnexCode.EN:
                    default:
                        return string.Empty;
                }
            }
        }

        public bool CodeEN1992_2
        {
            get
            {
                return (ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_2;
            }
            // The setter keeps parts 2 and 3 from both being on. While part 3 is set, any
            // assignment here, even false, only shows the warning and stores nothing.
            set
            {
                if (this.CodeEN1992_3)
                {
                    MessageBox.Show(GALVENO.UI.Services.Properties.Resources.Warning1992_2);
                }
                else
                {
                    (ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_2 = value;
                    // Part 2 feeds the reinforcement filter (CodeEN1992_2) and the concrete filter
                    // (EN19922Code), so both material lists, their selections and their defaults
                    // must be refreshed.
                    OnPropertyChanged("ReinforcementMaterialSource");
                    OnPropertyChanged("SelectedNameReinforcement");
                    OnPropertyChanged("DefaultMaterialReinforcement");
                    OnPropertyChanged("DefaultMaterialReinforcement");
                    OnPropertyChanged("ConcreteMaterialSource");
                    OnPropertyChanged("SelectedNameConcrete");
                    OnPropertyChanged("DefaultMaterialConcrete");
                    OnPropertyChanged("FatigueAnnexNNVisibility");
                    // The German annex offers 70 years only with part 2, so the life list is
                    // rebuilt here. For example, Germany with a life of 70 and part 2 switched off
                    // is reset to 50.
                    SetDesignWorkingLife();
                    OnPropertyChanged("DesignWorkingLifeSource");
                }
            }
        }
        
        public bool CodeEN1992_3
        {
            get
            {
                return (ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_3;
            }
            set
            {
                // Mirrors the part 2 setter. While part 2 is set, any assignment only shows the
                // warning. The working life is not rebuilt, because SetDesignWorkingLife does not
                // read part 3.
                if(this.CodeEN1992_2)
                {
                    MessageBox.Show(GALVENO.UI.Services.Properties.Resources.Warning1992_3);
                }
                else
                {
                    (ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_3 = value;
                    OnPropertyChanged("ReinforcementMaterialSource");
                    OnPropertyChanged("SelectedNameReinforcement");
                    OnPropertyChanged("DefaultMaterialReinforcement");
                    OnPropertyChanged("ConcreteMaterialSource");
                    OnPropertyChanged("SelectedNameConcrete");
                    OnPropertyChanged("DefaultMaterialConcrete");
                    OnPropertyChanged("FatigueAnnexNNVisibility");
                    OnPropertyChanged("ShowStatusColumn");
                    OnPropertyChanged("ShowCoefficientNN_2_1");
                    OnPropertyChanged("ShowFireResistancePosition");
                }
            }
        }

        public bool CodeEN1992_2IsEnable
        {
            get
            {
                // Part 2 is locked when MATERIAL_CATALOG is present, or when RCS is present and
                // the base StartFromRCS flag is true. Otherwise it can be changed.
                if (this.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.MATERIAL_CATALOG))
                {
                    return false;
                }

                if (this.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.RCS) && this.StartFromRCS)
                {
                    return false;
                }

                return true;
            }
        }
        
        /// <summary>
        /// Part 3 can always be changed here; its exclusion with part 2 is enforced only by the
        /// setters.
        /// </summary>
        public bool CodeEN1992_3IsEnable
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region [F] Loading and fatigue analysis.

        public bool DesignWorkingLifeEnable
        {
            get
            {
                // The design working life is locked whenever FIRE_RESISTANCE is among the
                // functionality items.
                return !this.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.FIRE_RESISTANCE);
            }
        }

        public bool FatigueCheck
        {
            get
            {
                // The fatigue settings live on the EC code-dependent data of ProjectData, not on
                // the concrete data.
                return (ProjectData.CodeDependentData as IProjectDataEc).FatigueCheck;
            }
            set
            {
                // Writes and notifies only on a real change. FatigueAnnexNNVisibility is notified
                // too because it is derived from this flag.
                if ((ProjectData.CodeDependentData as IProjectDataEc).FatigueCheck != value)
                {
                    (ProjectData.CodeDependentData as IProjectDataEc).FatigueCheck = value;
                    OnPropertyChanged("FatigueCheck");
                    OnPropertyChanged("FatigueAnnexNNVisibility");
                }
            }
        }

        public bool FatigueCheckVisibility
        {
            get
            {
                // Shown only when ULTIMATE is among the functionality items; FatigueCheckIsEnable
                // applies the same test.
                return this.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.ULTIMATE);
            }
        }

        public bool FatigueCheckIsEnable
        {
            get
            {
                return this.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.ULTIMATE);
            }
        }

        public bool FatigueAnnexNN
        {
            get
            {
                return (ProjectData.CodeDependentData as IProjectDataEc).FatigueAnnexNN;
            }
            set
            {
                // Writes and notifies only when the value differs, so rebinding the same value
                // raises nothing.
                if ((ProjectData.CodeDependentData as IProjectDataEc).FatigueAnnexNN != value)
                {
                    (ProjectData.CodeDependentData as IProjectDataEc).FatigueAnnexNN = value;
                    OnPropertyChanged("FatigueAnnexNN");
                }
            }
        }

        public bool FatigueAnnexNNVisibility
        {
            get
            {
                // True only when part 2 and the fatigue check are both on, which is why the
                // setters of both renotify this name.
                return this.CodeEN1992_2 && FatigueCheck;
            }
        }

        #endregion

        #region [A2] Fire design

        public bool FireResistanceCheck
        {
            get
            {
                // Unlike the fatigue flags, fire resistance is stored on ProjectData itself.
                return ProjectData.FireResistanceCheck;
            }
            set
            {
                if (ProjectData.FireResistanceCheck != value)
                {
                    ProjectData.FireResistanceCheck = value;
                    OnPropertyChanged("FireResistanceCheck");
                }
            }
        }

        public bool FireResistanceCheckIsEnable
        {
            get
            {
                // Uses the same ULTIMATE test as the fatigue check flags.
                return this.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.ULTIMATE);
            }
        }
        #endregion

        /// <summary>
        /// Gets ot sets the national annex code of concrete
        /// </summary>
        public NationalAnnexCode AnnexCode
        {
            get { return (ProjectData.CodeDependentData as IProjectDataEc).AnnexCode; }
            set
            {
                // On a change, the value is stored first, then the concrete materials (the filter
                // reads AnnexCode) and all six code texts are renotified, and finally the annex
                // button and working life list are rebuilt. A code that SetNAFlag or
                // SetDesignWorkingLife does not list makes them throw NotSupportedException after
                // the new value has already been stored.
                if (value != (ProjectData.CodeDependentData as IProjectDataEc).AnnexCode)
                {
                    (ProjectData.CodeDependentData as IProjectDataEc).AnnexCode = value;
                    OnPropertyChanged("AnnexCode");
                    OnPropertyChanged("ConcreteMaterialSource");
                    OnPropertyChanged("SelectedNameConcrete");
                    OnPropertyChanged("DefaultMaterialConcrete");
                    // Text description of code-related settings
                    OnPropertyChanged("TextCodeEN1992_1_1");
                    OnPropertyChanged("TextCodeEN1992_2");
                    OnPropertyChanged("TextCodeEN1992_3");
                    OnPropertyChanged("TextAnnexEN1992_1_1");
                    OnPropertyChanged("TextAnnexEN1992_2");
                    OnPropertyChanged("TextAnnexEN1992_3");
                    SetNAFlag();
                    SetDesignWorkingLife();
                }
            }
        }

        /// <summary>
        /// Gets or sets the design working life of concrete
        /// </summary>
        public int DesignWorkingLife
        {
            get
            {
                return (ProjectDataConcrete as IProjectDataConcreteEc2).DesignWorkingLife;
            }
            set
            {
                // Stores and notifies only on a change. SetDesignWorkingLife uses this setter when
                // it resets the life to 50, so that reset is notified too.
                if (value != (ProjectDataConcrete as IProjectDataConcreteEc2).DesignWorkingLife)
                {
                    (ProjectDataConcrete as IProjectDataConcreteEc2).DesignWorkingLife = value;
                    OnPropertyChanged("DesignWorkingLife");
                }
            }
        }

        /// <summary>
        /// Gets or sets a collection with the offered design working lives
        /// </summary>
        public List<KeyValuePair<int, string>> DesignWorkingLifeSource
        {
            get
            {
                return designWorkingLifeSource;
            }
            set
            {
                // This is a reference comparison. SetDesignWorkingLife always builds a new list,
                // so each rebuild raises a notification even when the entries are the same.
                if (value != DesignWorkingLifeSource)
                {
                    designWorkingLifeSource = value;
                    OnPropertyChanged("DesignWorkingLifeSource");
                }
            }
        }

        private List<KeyValuePair<int, string>> designWorkingLifeSource;
        /// <summary>
        /// Set by the constructors and by SetIsAllowedChangeNatCodeSetting; read only through
        /// IsAllowedChangeNatCodeSetting.
        /// </summary>
        private bool isAllowedChangeNatCodeSetting;

        /// <summary>
        /// Gets wether to allow to change a national annex setting
        /// </summary>
        public bool IsAllowedChangeNatCodeSetting
        {
            get
            {
                // Allowed only when the flag is set and MATERIAL_CATALOG is absent; a false flag
                // wins without checking the functionality.
                if (this.isAllowedChangeNatCodeSetting)
                {
                    return !this.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.MATERIAL_CATALOG);
                }

                return false;
            }
        }

        /// <summary>
        /// A flag indicating whether the NA button should be visible
        /// </summary>
        public bool NAButtonVisible { get; set; }

        private BitmapImage nAButtonImage;

        /// <summary>
        /// Gets or sets an image on the NA button
        /// </summary>
        public BitmapImage NAButtonImage
        {
            get { return this.nAButtonImage; }
            set
            {
                // SetNAFlag creates a new BitmapImage on every call, so this comparison always
                // differs and each rebuild notifies.
                if (value != this.nAButtonImage)
                {
                    this.nAButtonImage = value;
                    OnPropertyChanged("NAButtonImage");
                }
            }
        }

        private string nAButtonText;

        /// <summary>
        /// Gets or sets a text on the NA button
        /// </summary>
        public string NAButtonText
        {
            get { return this.nAButtonText; }
            set
            {
                // This is a string value comparison, so re-setting the same annex text raises no
                // notification.
                if (value != this.nAButtonText)
                {
                    this.nAButtonText = value;
                    OnPropertyChanged("NAButtonText");
                }
            }
        }

        /// <summary>
        /// The first constructor takes this from its caller and the copy constructor builds a new
        /// one. It must be set before any property that reads the functionality list is evaluated.
        /// </summary>
        internal IRcsModeler RcsModeler { get; set; }

        /// <summary>
        /// Gets a clone of the view model
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The clone attaches its own exposure handler through the copy constructor, so each
            // clone needs its own Release call when it is dropped.
            return new ProjectDataConcreteEC2ViewModel(this);
        }

        /// <summary>
        /// Sets the flag which indicates if to allow a change of a NA setting
        /// </summary>
        /// <param name="value"></param>
        public override void SetIsAllowedChangeNatCodeSetting(bool value)
        {
            this.isAllowedChangeNatCodeSetting = value;
        }

        /// <summary>
        /// Sets the NA button visibility
        /// </summary>
        /// <param name="value"></param>
        public override void SetNAButtonVisible(bool value)
        {
            NAButtonVisible = value;
        }

        /// <summary>
        /// Gets the NA button visibility
        /// </summary>
        /// <returns></returns>
        public override bool GetNAButtonVisible()
        {
            return NAButtonVisible;
        }

        /// <summary>
        /// Updates and gets the concrete material source 
        /// </summary>
        /// <returns></returns>
        public override List<IMatConcrete> GetConcreteMaterialSource()
        {
            // The concrete list depends on the maximum exposure class, the part 2 flag and the
            // annex code. Each property that changes one of these renotifies
            // ConcreteMaterialSource.
            MaterialENConcreteFilter filter = new MaterialENConcreteFilter() 
            {
                ExposureClass = ExposureClassesData.MaxExposureClass(true, true),
                EN19922Code = CodeEN1992_2,
                AnnexCode = AnnexCode
            };
            // The filter is used as a value converter, with target type IEnumerable and no
            // parameter or culture. Its result is cast directly, so it must return a
            // List<IMatConcrete> or the cast throws InvalidCastException.
            List<IMatConcrete> source = (List<IMatConcrete>)filter.Convert(
                Storage.GetContainer<IMaterial>().GetElements().Values, typeof(System.Collections.IEnumerable), null, null);
            return source;
        }
        
        /// <summary>
        /// Updates and gets the reinforcement material source
        /// </summary>
        /// <returns></returns>
        public override List<IMatReinforcement> GetReinforcementMaterialSource()
        {
            MaterialENReinfFilter filter = new MaterialENReinfFilter()
            {
                CodeEN1992_2 = CodeEN1992_2
            };
            // Reinforcement is taken from the IMatReinforcement container, while concrete comes
            // from the general IMaterial container. The only filter setting is the part 2 flag.
            List<IMatReinforcement> source = (List<IMatReinforcement>)filter.Convert(
                Storage.GetContainer<IMatReinforcement>().GetElements().Values, typeof(System.Collections.IEnumerable), null, null);
            return source;
        }

        /// <summary>
        /// Updates and gets the tendon material source
        /// </summary>
        /// <returns></returns>
        public override List<IMatPrestressSteel> GetTendonMaterialSource()
        {
            // The tendon filter has no settings, so this list does not depend on the annex or on
            // the code parts.
            MaterialENTendonFilter filter = new MaterialENTendonFilter();
            List<IMatPrestressSteel> source = (List<IMatPrestressSteel>)filter.Convert(
                Storage.GetContainer<IMatPrestressSteel>().GetElements().Values, typeof(System.Collections.IEnumerable), null, null);
            return source;
        }

        /// <summary>
        /// Detaches the exposure handler added by the constructor. Until this runs, the exposure
        /// data's event keeps a reference to this instance and its handler keeps firing.
        /// </summary>
        public override void Release()
        {
            (ProjectDataConcrete as IProjectDataConcreteEc2).ExposureClassesData.PropertyChanged -= ExposureClassesData_PropertyChanged;
        }

        /// <summary>
        /// Gets the design working life of concrete in years
        /// </summary>
        /// <returns></returns>
        public override int GetDesignWorkingLife()
        {
            // Reads the stored value, which SetDesignWorkingLife keeps within the offered list for
            // the current annex.
            return DesignWorkingLife;
        }

        /// <summary>
        /// Gets a code name
        /// </summary>
        /// <returns></returns>
        public override string GetCodeName()
        {
            // Builds one line per active code part. Each line has the part text, then ", " and the
            // annex text when the annex is not EN (for parts 2 and 3, only when that annex has
            // text for the part). For example, Czech with part 2 gives the 1-1
            // text, ", ", the CSN text, a new line, the part 2 text, ", " and the part 2 CSN text.
            string name = TextCodeEN1992_1_1;
            if ((ProjectData.CodeDependentData as IProjectDataEc).AnnexCode != NationalAnnexCode.EN)
                name += ", " + TextAnnexEN1992_1_1;
            if (CodeEN1992_2)
            {
                name += ProtocolHelpersCs.NewLine + TextCodeEN1992_2;
                if (!string.IsNullOrEmpty(TextAnnexEN1992_2))
                    name += ", " + TextAnnexEN1992_2;
            }
            if (CodeEN1992_3)
            {
                name += ProtocolHelpersCs.NewLine + TextCodeEN1992_3;
                if (!string.IsNullOrEmpty(TextAnnexEN1992_3))
                    name += ", " + TextAnnexEN1992_3;
            }
            return name;
        }

        /// <summary>
        /// Chooses the button flag image and caption for the current annex. EN uses the literal
        /// caption "EN", while the other annexes use resource strings. Any other code throws
        /// NotSupportedException, so the annex setter and both constructors fail on it.
        /// </summary>
        private void SetNAFlag()
        {
            switch (AnnexCode)
            {
                case NationalAnnexCode.EN:
                    NAButtonImage = new BitmapImage(new Uri("/CI.ServicesPresentation;component/Images/EUflag.jpg", UriKind.Relative));
                    NAButtonText = "EN";
                    break;
                case NationalAnnexCode.Czech:
                    NAButtonImage = new BitmapImage(new Uri("/CI.ServicesPresentation;component/Images/czechFlag.png", UriKind.Relative));
                    NAButtonText = Resources.AnnexCodeCzech;
                    break;
                case NationalAnnexCode.Slovak:
                    NAButtonImage = new BitmapImage(new Uri("/CI.ServicesPresentation;component/Images/slovakFlag.png", UriKind.Relative));
                    NAButtonText = Resources.AnnexCodeSlovak;
                    break;
                case NationalAnnexCode.Dutch:
                    NAButtonImage = new BitmapImage(new Uri("/CI.ServicesPresentation;component/Images/dutchFlag.png", UriKind.Relative));
                    NAButtonText = Resources.AnnexCodeDutch;
                    break;
                case NationalAnnexCode.Austria:
                    NAButtonImage = new BitmapImage(new Uri("/CI.ServicesPresentation;component/Images/austriaFlag.png", UriKind.Relative));
                    NAButtonText = Resources.AnnexCodeAustria;
                    break;
                case NationalAnnexCode.Belgium:
                    NAButtonImage = new BitmapImage(new Uri("/CI.ServicesPresentation;component/Images/belgiumFlag.png", UriKind.Relative));
                    NAButtonText = Resources.AnnexCodeBelgium;
                    break;
                case NationalAnnexCode.Germany:
                    NAButtonImage = new BitmapImage(new Uri("/CI.ServicesPresentation;component/Images/germanyFlag.png", UriKind.Relative));
                    NAButtonText = Resources.AnnexCodeGermany;
                    break;
                case NationalAnnexCode.Singapore:
                    NAButtonImage = new BitmapImage(new Uri("/CI.ServicesPresentation;component/Images/singaporeFlag.png", UriKind.Relative));
                    NAButtonText = Resources.AnnexCodeSingapore;
                    break;
                case NationalAnnexCode.Poland:
                    NAButtonImage = new BitmapImage(new Uri("/CI.ServicesPresentation;component/Images/polandFlag.png", UriKind.Relative));
                    NAButtonText = Resources.AnnexCodePoland;
                    break;
                case NationalAnnexCode.UnitedKingdom:
                    NAButtonImage = new BitmapImage(new Uri("/CI.ServicesPresentation;component/Images/unitedkingdomFlag.png", UriKind.Relative));
                    NAButtonText = Resources.AnnexCodeBritish;
                    break;
                default:
                    // Reached only for an annex code that is not listed above.
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Builds the life choices for the current annex, then resets the stored life to 50 if it
        /// is not among them. For example, changing from Czech with 80 years to Dutch gives {50,
        /// 75, 100}; 80 is not offered, so the life becomes 50. Fifty years is in every list, so
        /// the reset value is always valid.
        /// </summary>
        private void SetDesignWorkingLife()
        {
            switch(AnnexCode)
            {
                case NationalAnnexCode.EN:
                case NationalAnnexCode.Austria:
                case NationalAnnexCode.Belgium:
                case NationalAnnexCode.Poland:
                case NationalAnnexCode.UnitedKingdom:
                case NationalAnnexCode.Singapore:
                    // These six annexes offer only 50 and 100 years.
                    DesignWorkingLifeSource = new List<KeyValuePair<int, string>>()
                    {
                        new KeyValuePair<int, string>(50, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years50),
                        new KeyValuePair<int, string>(100, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years100),
                    };
                    if (DesignWorkingLife != 50 && DesignWorkingLife != 100)
                    {
                        DesignWorkingLife = 50;
                    }
                    break;
                // The Czech and Slovak annexes add 80 years.
                case NationalAnnexCode.Czech:
                case NationalAnnexCode.Slovak:
                    DesignWorkingLifeSource = new List<KeyValuePair<int, string>>()
                    {
                        new KeyValuePair<int, string>(50, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years50),
                        new KeyValuePair<int, string>(80, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years80),
                        new KeyValuePair<int, string>(100, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years100),
                    };
                    if (DesignWorkingLife != 50 && DesignWorkingLife != 80 && DesignWorkingLife != 100)
                    {
                        DesignWorkingLife = 50;
                    }
                    break;
                // The Dutch annex adds 75 years.
                case NationalAnnexCode.Dutch:
                    DesignWorkingLifeSource = new List<KeyValuePair<int, string>>()
                    {
                        new KeyValuePair<int, string>(50, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years50),
                        new KeyValuePair<int, string>(75, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years75),
                        new KeyValuePair<int, string>(100, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years100),
                    };
                    if (DesignWorkingLife != 50 && DesignWorkingLife != 75 && DesignWorkingLife != 100)
                    {
                        DesignWorkingLife = 50;
                    }
                    break;
                case NationalAnnexCode.Germany:
                    // The German list depends on part 2, so the part 2 setter calls this method
                    // again after each change.
                    if (this.CodeEN1992_2)
                    {
                        DesignWorkingLifeSource = new List<KeyValuePair<int, string>>()
                        {
                            new KeyValuePair<int, string>(50, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years50),
                            new KeyValuePair<int, string>(70, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years70),
                            new KeyValuePair<int, string>(100, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years100),
                        };
                        if (DesignWorkingLife != 50 && DesignWorkingLife != 70 && DesignWorkingLife != 100)
                        {
                            DesignWorkingLife = 50;
                        }
                    }
                    else
                    {
                        DesignWorkingLifeSource = new List<KeyValuePair<int, string>>()
                        {
                            new KeyValuePair<int, string>(50, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years50),
                            new KeyValuePair<int, string>(100, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Years100),
                        };
                        if (DesignWorkingLife != 50 && DesignWorkingLife != 100)
                        {
                            DesignWorkingLife = 50;
                        }
                    }
                    break;
                default:
                    // Reached for any unlisted annex; SetNAFlag would already have thrown for the
                    // same code in the annex setter and the constructors.
                    throw new NotSupportedException();
            }
        }

        private void ExposureClassesData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each property change on the exposure data passes back through the
            // ExposureClassesData setter, which stores the sender and renotifies the concrete
            // material properties. A sender that is not IExposureClassesDataEc2 is stored as null.
            ExposureClassesData = sender as IExposureClassesDataEc2;
        }
    }
}
