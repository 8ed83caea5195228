/*
 * Hosts the editor for concrete design setup values, and for their national-annex counterparts,
 * and links it to a ConcSetupEc2 model. When a model arrives, OnModelChanged builds a
 * CodeValuesViewModel by wrapping each setup value in view models described by XAML resources. It
 * hides entries that are not present for the project's code type or the modeler's functionality.
 * Commit writes only the changed entries back into the shared model and raises one change notice
 * listing their keys. Save, load and restore build fresh setup and annex instances of the model's
 * runtime types and either write them to XML or copy their values into the view model.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Services.CodeValuesPresenter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GALVENO.UI.Services.ProjectTreeBrowser;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using CI.DataModel;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Setup;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter
{
    /// <summary>
    /// Interaction logic for ConcreteCodeValuesPresenter.xaml
    /// </summary>
	public partial class ConcreteCodeValuesPresenter : ObjectViewModelControlBase
    {
        /// <summary>
        /// Setup being edited; set by OnModelChanged and written to by UpdateModel, so Commit and
        /// the button handlers need a model to have arrived first.
        /// </summary>
        private ConcSetupEc2 model;
        /// <summary>
        /// View model bound as DataContext; its Data collection holds the per-value view models
        /// keyed by setup value id.
        /// </summary>
        private CodeValuesViewModel viewModel;
        /// <summary>
        /// Written as the Ver element of saved setup files.
        /// </summary>
        private const int Version = 1;

        #region Ctor, CreateViewModel()
        
        
        /// <summary>
        /// Hides the annex restore button when the global PREVERSION entry exists and is below 1;
        /// if the entry is missing the button keeps its XAML visibility.
        /// </summary>
        public ConcreteCodeValuesPresenter()
        {
            this.InitializeComponent();

            object version;
            
            if ( CI.Common.DE.Instance.Data.TryGetValue(CI.Common.DE.DEGlobals.PREVERSION, out version))
            {
                if((int)version < 1)
                    RestoreNA.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Builds the view model shown by the control, with the check type filter set to All and
        /// the member type filter set to Beam. Null setup values are skipped. Each remaining value
        /// is kept only if its general or annex description is Present. Then keys are dropped by
        /// functionality: four capacity, shear and torsion entries when GeneralCapacityCheck is
        /// absent, three bar-limitation entries when called from the modeler path with
        /// MembersManagement, and ReinforcementArea when AdditionalBars is present.
        /// </summary>
        public static CodeValuesViewModel CreateViewModel(ConcSetupEc2 setup, FrameworkElement fe, int codeType, IRcsModeler rcsModeler, bool fromRCS)
        {
            CodeValueCollection collectionVm = new CodeValueCollection();
            
            foreach (SetupValueBaseEc value in setup.Values)
            {
                if (value != null)
                {
                    CodeValueViewModel vm = CreateCodeValueViewModel(value, setup.Nad, setup.FireResistanceCheck, fe, codeType);
                    // Present may already be cleared here by CreateCodeValueViewModel when the
                    // code type does not match or fire checks are off, so this test also applies
                    // those rules.
                    if (vm.Value.Description.Present || (vm.ValueNad != null && vm.ValueNad.Description.Present))
                        collectionVm.Add(vm);
                }
            }

            // The bare braces below are plain scopes; each FirstOrDefault returns null when the
            // key was already filtered out, which the null checks tolerate.
            if (!rcsModeler.GetFunctionality().Any(c => c == RcsFuncion.GeneralCapacityCheck))
            {
                CodeValueViewModel value2 = collectionVm.FirstOrDefault(v => v.Key == (int)ConcSetupEc2.SetupValue.RcsEftCapacityReductionCoefAlfaAlfac);
                {
                    if (value2 != null)
                        collectionVm.Remove(value2);
                }
                value2 = collectionVm.FirstOrDefault(v => v.Key == (int)ConcSetupEc2.SetupValue.RcsShearCapacityResistanceMethod);
                {
                    if (value2 != null)
                        collectionVm.Remove(value2);
                }
                value2 = collectionVm.FirstOrDefault(v => v.Key == (int)ConcSetupEc2.SetupValue.RcsTorsionReinforcementDefinition);
                {
                    if (value2 != null)
                        collectionVm.Remove(value2);
                }
                value2 = collectionVm.FirstOrDefault(v => v.Key == (int)ConcSetupEc2.SetupValue.RcsTorsionCapacityMethod);
                {
                    if (value2 != null)
                        collectionVm.Remove(value2);
                }

            }

            // Only applies on the modeler path; the local setup path passes fromRCS false, so
            // those bar-limitation entries stay there.
            if (fromRCS && rcsModeler.GetFunctionality().Any(c => c == RcsFuncion.MembersManagement))
            {
                CodeValueViewModel value2 = collectionVm.FirstOrDefault(v => v.Key == (int)ConcSetupEc2.SetupValue.BarArrangmentLimitationType);
                {
                    if (value2 != null)
                        collectionVm.Remove(value2);
                }
                value2 = collectionVm.FirstOrDefault(v => v.Key == (int)ConcSetupEc2.SetupValue.LimitationMinB);
                {
                    if (value2 != null)
                        collectionVm.Remove(value2);
                }
                value2 = collectionVm.FirstOrDefault(v => v.Key == (int)ConcSetupEc2.SetupValue.BarLimitationNdMax);
                {
                    if (value2 != null)
                        collectionVm.Remove(value2);
                }
            }

            if (rcsModeler.GetFunctionality().Any(c => c == RcsFuncion.AdditionalBars))
            {
                CodeValueViewModel value2 = collectionVm.FirstOrDefault(v => v.Key == (int)ConcSetupEc2.SetupValue.ReinforcementArea);
                {
                    if (value2 != null)
                        collectionVm.Remove(value2);
                }
            }

            return new CodeValuesViewModel(collectionVm, setup.AnnexCode)
            {
                CheckTypeFilterItems = CreateCheckTypeFilter(),
                CheckType = GALVENO.Services.UI.Common.CheckType.All,
                MemberTypeFilterItems = CreateMemberTypeFilter(),
                MemberType = MemberType.Beam
            };
        }

        #endregion

        #region ObjectViewModelControlBase

        /// <summary>
        /// Always reports success; UpdateModel does nothing when no item changed.
        /// </summary>
        public override bool Commit()
        {
            UpdateModel();
            return true; 
        }

        /// <summary>
        /// Ignores null and unchanged values. A CodeValuesPresenterEC2VM supplies both the setup
        /// and the modeler. A plain calculation setup gets a modeler with only StandardCheck, and
        /// with that modeler all four capacity entries are removed and ReinforcementArea is kept.
        /// The view model is rebuilt, so any unsaved edits in the old one are dropped.
        /// </summary>
        protected override void OnModelChanged(object oldValue, object newValue)
		{
			if (newValue == null) 
				return;

            if (oldValue == newValue)
				return; 

            IRcsModeler rcsModeler = null;
            bool fromRCS = true;
            
			if (newValue is CodeValuesPresenterEC2VM) // centrally defined codes, added in RC+S project
			{
                CodeValuesPresenterEC2VM vmRs = (newValue as CodeValuesPresenterEC2VM);
				// The cast with as yields null if the wrapped setup is not a ConcSetupEc2.
				model = vmRs.Setup as ConcSetupEc2;
                rcsModeler = vmRs.RcsModeler;
			}
            else if (newValue is ICalculationSetup) // "standard" check and  local codes added in the project
			{
                model = newValue as ConcSetupEc2;
                rcsModeler = new RcsModeler() { Functionality = new List<RcsFuncion>() { RcsFuncion.StandardCheck } };
                fromRCS = false;
			}

            viewModel = CreateViewModel(model, this, this.GetCodeType(), rcsModeler, fromRCS);
			this.DataContext = viewModel;
		}

        /// <summary>
        /// Maps the first EC2 concrete project data to a code-type number: 2 when the EN 1992-2
        /// flag is set, else 4 when the EN 1992-3 flag is set, else 1. Returns -1 when no EC2 data
        /// exists. The result is tested against description CodeType masks with bitwise OR.
        /// </summary>
        private int GetCodeType()
        {
            var projectData = ContainerStorage.GetContainer<IProjectDataConcrete>();

            if (projectData.Count() > 0)
            {
                var pd = projectData.FirstOrDefault(c => c is IProjectDataConcreteEc2);

                if (pd != null)
                {
                    if ((pd as IProjectDataConcreteEc2).CodeEN1992_2)
                        return 2;
                    else if ((pd as IProjectDataConcreteEc2).CodeEN1992_3)
                        return 4;
                    else
                        return 1;
                }
            }

            return -1;
        }

        /// <summary>
        /// Copies the general value of each changed item into the model entry at index Key, so
        /// ValuesArray must be indexable by every key in the view. If the model entry has an annex
        /// value, the annex value and its active flag are copied too, which requires the item's
        /// ValueNad to exist.
        /// </summary>
        private void UpdateModel()
        {   
            SetupValueBase[] viewModels = model.ValuesArray;
            HashSet<CodeValueViewModel> changedViewModels = viewModel.Data.ChangedItems;
            if (changedViewModels.Count > 0)
            {
                // Builds the notice text from the changed keys: keys 3 and 7 give "Value:3;7", in
                // the HashSet's enumeration order.
                string updateInfo = "Value";
                bool first = true;

                foreach (CodeValueViewModel vm in changedViewModels)
                {
                    (viewModels[vm.Key] as SetupValueBaseEc).GeneralValueObject = vm.Value.ValueObject;
                    if ((viewModels[vm.Key] as SetupValueBaseEc).NadValue != null)
                    {
                        (viewModels[vm.Key] as SetupValueBaseEc).NadValue.ValueObject = vm.ValueNad.ValueObject;
                        (viewModels[vm.Key] as SetupValueBaseEc).NadValue.IsActive = vm.IsNadValue;
                    }
                    if (first)
                    {
                        updateInfo += ":";
                        first = false;
                    }
                    else
                        updateInfo += ";";
                    updateInfo += vm.Key.ToString();
                }

                // Raised once after all changes are written, so listeners see the full set
                // together.
                model.NotifyPropertyChanged(updateInfo);
            }
        }

        

        /// <summary>
        /// Wraps one setup value for display. ICopyable values are shallow-copied first, so edits
        /// in the view do not reach the model until UpdateModel. The description comes from a
        /// resource keyed by the enum name of the value id. The annex description is looked up with
        /// the annex code appended. Either description is marked not present when the project code
        /// type has bits outside its CodeType mask.
        /// </summary>
        private static CodeValueViewModel CreateCodeValueViewModel(SetupValueBaseEc value, NadStrategy nad, bool fireResistanceCheck, FrameworkElement fe, int codeType)
        {
            string key = ((ConcSetupEc2.SetupValue)value.Id).ToString();

            object objVal, objVal2;
            if (value.GeneralValueObject is ICopyable)
                objVal = (value.GeneralValueObject as ICopyable).GetShallowCopy();
            else
                objVal = value.GeneralValueObject;

            CodeValueDescription description = FindDescription(key, fe);
            IValueViewModel m1 = CreateInstance(objVal, description);
            IValueViewModel m2 = null;
            if (value.NadValue != null)
            {              
                if (value.NadValue.ValueObject is ICopyable)
                    objVal2 = (value.NadValue.ValueObject as ICopyable).GetShallowCopy();
                else
                    objVal2 = value.NadValue.ValueObject;

                CodeValueDescription descriptionNad = FindDescriptionNad(key, fe, nad);

                // Example: mask 3 with code type 2 gives 3, so it stays present; with code type 4
                // it gives 7, so it is hidden. Code type -1 hides every description whose mask is
                // not -1.
                if ((descriptionNad.CodeType | codeType) != descriptionNad.CodeType)
                    descriptionNad.Present = false;

                m2 = CreateInstance(objVal2, descriptionNad);
            }
            CodeValueViewModel model = new CodeValueViewModel(m1, m2)
            {
                Key = value.Id,
                Clause = value.Clause,
            };
            if (value.Clause != null)
            {
                // The text before the first dot picks the chapter: "G.1" gives the general
                // chapter, "F.2" gives fire resistance, and "5.3" gives the chapter label plus "
                // 5". A clause without a dot uses the whole clause.
                string cag = model.Clause.Split('.')[0];
                if (cag == "G")
                    model.Chapter = Properties.Resources.ChapterGeneral;
                else if (cag == "F")
                {
                    model.Chapter = "Fire resistance";
                    // Fire clauses are hidden entirely when the setup does not run fire resistance
                    // checks.
                    if (!fireResistanceCheck)
                        description.Present = false;
                }
                else
                    model.Chapter = Properties.Resources.Chapter + " " + cag;
            }

            if ((description.CodeType | codeType) != description.CodeType)
                description.Present = false;

            model.IsNadValue = value.IsNad;

            return model;
        }

       /// <summary>
       /// Boxed ints get an int-typed view model; any other value, including null, is wrapped as
       /// object.
       /// </summary>
       private static IValueViewModel CreateInstance(object value, CodeValueDescription description)
        {
            if (value is int)
                return new ValueViewModel<int>((int)value, description);
            return new ValueViewModel<object>(value, description);
        }

        /// <summary>
        /// A missing or wrongly typed resource yields a placeholder description that is not
        /// present, which makes CreateViewModel skip the value unless its annex description is
        /// present.
        /// </summary>
        private static CodeValueDescription FindDescription(string name, FrameworkElement fe)
        {
            CodeValueDescription description = fe.TryFindResource(name) as CodeValueDescription;
            if (description != null)
                return description;
            return new CodeValueDescription() { Name = name, Present = false };
        }

        /// <summary>
        /// Tries the annex-specific resource key first, the value name followed by the annex code
        /// text, then falls back to the general description for that name.
        /// </summary>
        private static CodeValueDescription FindDescriptionNad(string name, FrameworkElement fe, NadStrategy nad)
        {
            //how to find correct description for nad values
            string nameNad = name + nad.AnnexCode.ToString();
            object tempObj = fe.TryFindResource(nameNad);
            if ((tempObj != null) && (tempObj is CodeValueDescription))
            {
                return tempObj as CodeValueDescription;
            }

            return FindDescription(name, fe);
        }

        /// <summary>
        /// Filter choices for check type; All is listed last and is the initial selection set in
        /// CreateViewModel.
        /// </summary>
        private static IEnumerable<ValueDescriptionPair> CreateCheckTypeFilter()
        {
            return new ValueDescriptionPair[] {
                new ValueDescriptionPair() { Key = GALVENO.Services.UI.Common.CheckType.Response, Description = Properties.Resources.SetupFilterResponse }, 
                new ValueDescriptionPair() { Key = GALVENO.Services.UI.Common.CheckType.Capacity, Description = Properties.Resources.SetupFilterCapacity},
                new ValueDescriptionPair() { Key = GALVENO.Services.UI.Common.CheckType.Shear, Description = Properties.Resources.SetupFilterShear},
                new ValueDescriptionPair() { Key = GALVENO.Services.UI.Common.CheckType.Torsion, Description = Properties.Resources.SetupFilterTorsion},
                new ValueDescriptionPair() { Key = GALVENO.Services.UI.Common.CheckType.Fatigue, Description = Properties.Resources.SetupFilterFatigue},
                new ValueDescriptionPair() { Key = GALVENO.Services.UI.Common.CheckType.CrackWidth, Description = Properties.Resources.SetupFilterCrackWidth},
                new ValueDescriptionPair() { Key = GALVENO.Services.UI.Common.CheckType.StressLimitation, Description = Properties.Resources.SetupFilterStressLimitation},
                new ValueDescriptionPair() { Key = GALVENO.Services.UI.Common.CheckType.Stiffness, Description = Properties.Resources.SetupFilterStiffness},
                new ValueDescriptionPair() { Key = GALVENO.Services.UI.Common.CheckType.Detailing, Description = Properties.Resources.SetupFilterDetailing},
                new ValueDescriptionPair() { Key = GALVENO.Services.UI.Common.CheckType.Deflection, Description = Properties.Resources.SetupFilterDeflection},
                new ValueDescriptionPair() { Key = GALVENO.Services.UI.Common.CheckType.All, Description = Properties.Resources.SetupFilterAll}
            };
        }

        /// <summary>
        /// Member type choices; Beam is the initial selection set in CreateViewModel.
        /// </summary>
        private static IEnumerable<ValueDescriptionPair> CreateMemberTypeFilter()
        {
            return new ValueDescriptionPair[] {
                new ValueDescriptionPair() { Key = MemberType.Beam, Description = Properties.Resources.SetupFilterBeam },
                new ValueDescriptionPair() { Key = MemberType.Column, Description = Properties.Resources.SetupFilterColumn },
                new ValueDescriptionPair() { Key = MemberType.BeamSlab, Description = Properties.Resources.SetupFilterBeamSlab },
                new ValueDescriptionPair() { Key = MemberType.TwoWaySlab, Description = Properties.Resources.SetupFilterTwoWaySlab },
                new ValueDescriptionPair() { Key = MemberType.All, Description = Properties.Resources.SetupFilterAll }
            };
        }

        #endregion

        #region RestoreNA, Save, Load and Restore

        /// <summary>
        /// Builds a fresh setup, and a fresh annex strategy when the model has one, of the same
        /// runtime types. Every visible item's general value is copied into it, and the result is
        /// written to a user-chosen XML file. Values filtered out of the view keep whatever the
        /// fresh instance was constructed with. The live model is not changed.
        /// </summary>
        private void SaveActualSetup()
        {
            ConcSetupEc2 saveModel = Activator.CreateInstance(model.GetType()) as ConcSetupEc2;
            NadStrategy saveNad = (model.Nad == null) ? null : Activator.CreateInstance(model.Nad.GetType()) as NadStrategy;
           
            foreach (var item in viewModel.Data)
            {
                (saveModel.ValuesArray[item.Key] as SetupValueBaseEc).GeneralValueObject = item.Value.ValueObject;

                if (item.ExistNadValue && saveNad != null)
                {
                    NadValueBase value = saveNad.Values.Where(v => v.Id == item.Key).FirstOrDefault();

                    if (value != null)
                    {
                        value = item.ValueNad.ValueObject as NadValueBase;
                        (saveModel.ValuesArray[item.Key] as SetupValueBaseEc).NadValue = value;
                    }
                }
            }

            // The saved model gets a new annex strategy of the current type, whose values are
            // overwritten with the view's annex values and active flags before writing.
            saveModel.Nad = saveNad;
            if (saveModel.Nad != null)
            {
                // Matching is by id; annex values with no item in the view keep their constructed
                // values.
                for (int i = 0; i < saveModel.Nad.Values.Count(); i++)
                {
                    var nadValue = saveModel.Nad.Values.ElementAt(i);
                    CodeValueViewModel nadValueVM = viewModel.Data.Where(v => v.Key == nadValue.Id).FirstOrDefault();
                    if (nadValueVM != null)
                    {
                        nadValue.ValueObject = nadValueVM.ValueNad.ValueObject;
                        nadValue.IsActive = nadValueVM.IsNadValue;
                    }

                }
            }

            // A null path means the dialog was cancelled, and nothing is written.
            string file = Common.FileDialogHelper.SaveFile(Properties.Resources.XmlFilter, Properties.Resources.SaveConcreteSetup, "");
            
            if (file != null)
            {
                // FileMode.Create overwrites an existing file.
                using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                    settings.Indent = true;
                    // Encoding.Unicode writes UTF-16, and the XML declaration states it.
                    settings.Encoding = Encoding.Unicode;
                    settings.OmitXmlDeclaration = false;
                    settings.NewLineOnAttributes = false;
                    using (XmlWriter writer = XmlWriter.Create(stream, settings))
                    {
                        // File layout: a ConcreteSetup root holding the Ver element followed by
                        // the setup's own XML.
                        writer.WriteStartElement("ConcreteSetup");
                        this.WriteProjectVersion(Version).WriteTo(writer);
                        saveModel.WriteXElement(null).WriteTo(writer);
                        writer.WriteEndElement();
                        writer.Close();
                    }
                }
            }
        }

        private XElement WriteProjectVersion(int version)
        {
            return new XElement("Ver", version);
        }

        /// <summary>
        /// Returns 0 when the Ver element is missing or its text is not an integer.
        /// </summary>
        private int ReadProjectVersion(XElement source)
        {
            XElement verNode = source.Element("Ver");
            if (verNode != null)
            {
                int version;
                if (Int32.TryParse(verNode.Value, out version))
                    return version;
            }
            return 0;
        }

        /// <summary>
        /// Reads a user-chosen XML file into fresh setup and annex instances of the model's runtime
        /// types. Their values are pushed into the view only, not into the model; a later Commit
        /// writes them only for items the view records as changed.
        /// </summary>
        private void LoadActualSetup()
        {
            string file = Common.FileDialogHelper.OpenFile(Properties.Resources.XmlFilter, Properties.Resources.LoadConcreteSetup);
            
            if (file != null)
            {
                XElement concreteRoot;
                try
                {
                    // Malformed XML or file errors are shown in a message box and end the load
                    // without changing the view.
                    concreteRoot = XElement.Load(file);
                }
                catch (XmlException ex)
                {
                    MessageBox.Show(ex.Message, Properties.Resources.LoadConcreteSetup);
                    return;
                }
                catch (IOException ex)
                {
                    MessageBox.Show(ex.Message, Properties.Resources.LoadConcreteSetup);
                    return;
                }
                if (concreteRoot != null)
                {
                    int loadedVersion = ReadProjectVersion(concreteRoot);
                    ConcSetupEc2 loadModel = Activator.CreateInstance(model.GetType()) as ConcSetupEc2;
                    NadStrategy loadNad = (model.Nad == null) ? null : Activator.CreateInstance(model.Nad.GetType()) as NadStrategy;


                    // The setup and the annex strategy each read from the same root element.
                    loadModel.ReadXElement(concreteRoot, null);
                    if(loadNad != null)
                        loadNad.ReadXElement(concreteRoot, null);

                    RewriteSetupValue(loadModel, loadNad);
                }
            }
        }

        /// <summary>
        /// Replaces every visible general and annex value with those of freshly constructed
        /// instances of the model's types.
        /// </summary>
        private void RestoreSetupValue()
        {
            ConcSetupEc2 restoreModel = Activator.CreateInstance(model.GetType()) as ConcSetupEc2;
            NadStrategy restoreNad = (model.Nad == null) ? null : Activator.CreateInstance(model.Nad.GetType()) as NadStrategy;

            RewriteSetupValue(restoreModel, restoreNad);
        }

        /// <summary>
        /// Passing a null setup makes RewriteSetupValue touch only annex values and their active
        /// flags.
        /// </summary>
        private void RestoreNadValue()
        {
            NadStrategy restoreNad = (model.Nad == null) ? null : Activator.CreateInstance(model.Nad.GetType()) as NadStrategy;

            RewriteSetupValue(null, restoreNad);
        }

        /// <summary>
        /// Either argument may be null to skip that part. General values are looked up by each
        /// item's key, so a non-null setup must have an entry at every key in the view. Annex
        /// values are matched to items by id, and ids with no visible item are ignored. New value
        /// view models keep the existing descriptions, so filtering and presence stay the same, and
        /// ICopyable values are shallow-copied so the source instances are not shared with the
        /// view.
        /// </summary>
        private void RewriteSetupValue(ConcSetupEc2 setup, NadStrategy nadStrategy)
        {
            if (setup != null)
            {
                foreach (var item in viewModel.Data)
                {
                    object objVal;
                    SetupValueBaseEc tempValue = setup.ValuesArray[item.Key] as SetupValueBaseEc;

                    if (tempValue.GeneralValueObject is ICopyable)
                        objVal = (tempValue.GeneralValueObject as ICopyable).GetShallowCopy();
                    else
                        objVal = tempValue.GeneralValueObject;

                    item.Value = CreateInstance(objVal, item.Value.Description);

                }
            }

            if (nadStrategy != null)
            {
                var nads = nadStrategy.Values.GetEnumerator();

                while (nads.MoveNext())
                {
                    var nad = nads.Current;

                    // The cast to NadValueBase is required because the enumerator's element type
                    // is used only through that cast here.
                    CodeValueViewModel nadValueVM = viewModel.Data.Where(v => v.Key == (nad as NadValueBase).Id).FirstOrDefault();
                    if (nadValueVM != null)
                    {
                        nadValueVM.IsNadValue = (nad as NadValueBase).IsActive;

                        object objVal;
                        NadValueBase tempValue = nad as NadValueBase;

                        if (tempValue.ValueObject is ICopyable)
                            objVal = (tempValue.ValueObject as ICopyable).GetShallowCopy();
                        else
                            objVal = tempValue.ValueObject;

                        nadValueVM.ValueNad = CreateInstance(objVal, nadValueVM.ValueNad.Description);

                    }

                }
            }
        }

        /// <summary>
        /// Returns a fixed element name, independent of the loaded setup.
        /// </summary>
        public string GetXmlName()
        {
            return "SingleCheckProjectContainers";
        }

        #endregion

        #region Events

        private void RestoreNAButton_Click(object sender, RoutedEventArgs e)
        {
            RestoreNadValue();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            SaveActualSetup();
        }

        private void LoadButton_Click(object sender, RoutedEventArgs e)
        {
            LoadActualSetup();
        }

        private void RestoreButton_Click(object sender, RoutedEventArgs e)
        {
            RestoreSetupValue();
        }


        #endregion

    }
}
