/*
 * Runs a project wizard dialog that collects a name, author, description, design code, annex,
 * concrete cover and materials, then asks the owning editor to create a design. When no wizard
 * data is passed in, it starts from the settings saved by an earlier run and treats the project as
 * new. Otherwise it edits the given data and locks the fields that can't change. Each material
 * picker writes into the shared wizard data and calls MaterialRefresh to update the labels. A
 * create button's Tag picks the kind of design, and the choices are saved as XML in the
 * application settings with name, description and author blanked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Resources;
using System.Windows.Controls;
using PrideZa.Drd.ImportUI;
using SyneLin.WsLibCssService;
using SyneLin.DesignPresenter.View;
using Telerik.Windows.Controls.Data.PropertyGrid;
using Telerik.Windows.Controls;
using SyneLin.Controls;
using SyneLin.PropertyGrid.Validate;

namespace DRDModeler.View
{
    /// <summary>
    /// Interaction logic for WizardDialog.xaml
    /// </summary>
    public partial class WizardDialog : ModalDialogWindow
    {
        /// <summary>
        /// Invoked with true once a design has been created, and with false when the user cancels.
        /// </summary>
        readonly Action<bool> myCallback;
        readonly PlugIn.MainEditorVM myOwner;
        /// <summary>
        /// Wizard data shared by every handler; it is replaced only in the constructor, and only
        /// when the caller passed null.
        /// </summary>
        PlugIn.MainEditorVM.WizardData myData;
        /// <summary>
        /// True only when the constructor received null data; RadButton_Click then runs
        /// InitializeNewProject before creating the design.
        /// </summary>
        readonly bool newProject;

        /// <summary>
        /// Keyed by enum with the display description as value, so the combo's SelectedItem is a
        /// KeyValuePair, which the handlers cast back to read the key.
        /// </summary>
        private Dictionary<CodeType, string> designCodeCollection = new Dictionary<CodeType, string>()
        {
            { CodeType.EC, EnumHelper.GetDescription(CodeType.EC)   },
            { CodeType.AISC, EnumHelper.GetDescription(CodeType.AISC)  },
        };

        /// <summary>
        /// Built the same way as the design code list; its row is given zero height, so the annex
        /// taken from the data is the one written back on create.
        /// </summary>
        private Dictionary<AnnexType, string> annexTypeCollection = new Dictionary<AnnexType, string>()
        {
            { AnnexType.Abbreviated,    EnumHelper.GetDescription(AnnexType.Abbreviated)},
            { AnnexType.Basic,          EnumHelper.GetDescription(AnnexType.Basic)},
            { AnnexType.Burgler,        EnumHelper.GetDescription(AnnexType.Burgler)},
            { AnnexType.Concise,        EnumHelper.GetDescription(AnnexType.Concise)},
            { AnnexType.Longhand,       EnumHelper.GetDescription(AnnexType.Longhand)},
            { AnnexType.Protocol,       EnumHelper.GetDescription(AnnexType.Protocol) },
            { AnnexType.ProtocolConfig, EnumHelper.GetDescription(AnnexType.ProtocolConfig)},
            { AnnexType.Short,          EnumHelper.GetDescription(AnnexType.Short)},
            { AnnexType.Slab,           EnumHelper.GetDescription(AnnexType.Slab)},
            { AnnexType.Extended,       EnumHelper.GetDescription(AnnexType.Extended)},
        };

        /// <summary>
        /// InitializeComponent must run before the named controls below are touched.
        /// </summary>
        internal WizardDialog(PlugIn.MainEditorVM owner, PlugIn.MainEditorVM.WizardData data, Action<bool> onResult)
        {
            myOwner = owner;
            myData = data;
            myCallback = onResult;
            InitializeComponent();
            if (myData == null)
            {
                // Returns the saved settings, or a fresh WizardData when none are stored or they
                // can't be read.
                myData = LoadSetting();
                newProject = true;

                // If was set Null, set default
                if (myData.ProjectDataCbfem == null)
                    myData.ProjectDataCbfem = new MaterialData() { Material = PlugIn.MainEditorVM.GetDefaultMaterialCbfem(myData.DesignCode) };

                // Default materials follow the design code already held in the data.
                if (myData.ProjectDataCbfemPs == null)
                    myData.ProjectDataCbfemPs = new MaterialData() { Material = PlugIn.MainEditorVM.GetDefaultMaterialCbfemPs(myData.DesignCode) };

                // A cover below 0.001 counts as unset, so a saved 0 becomes 0.02.
                if (myData.ConcreteCover < 0.001)
                    myData.ConcreteCover = 0.02;
            }
            else
            {
                // Existing project: design code, annex and cover stay fixed, and the name, author
                // and description fields are hidden along with their headers.
                myData.IsNew = false;
                myDesignCode.IsEnabled = false;
                myAnnexType.IsEnabled = false;
                cover.IsEnabled = false;
                myName.Visibility = Visibility.Collapsed;
                myAuthor.Visibility = Visibility.Collapsed;
                myDescript.Visibility = Visibility.Collapsed;
                myNameHeader.Visibility = Visibility.Collapsed;
                myAuthorHeader.Visibility = Visibility.Collapsed;
                myDescriptHeader.Visibility = Visibility.Collapsed;
            }

            CI.Common.UnitConverters.PLConverter conv = new CI.Common.UnitConverters.PLConverter();
            // The converter formats the stored cover for display; converting 1.0 with the unit
            // parameter yields the unit label text.
            cover.Text = (string)conv.Convert(myData.ConcreteCover, typeof(double), null, null);
            coverUnit.Text = (string)conv.Convert((object)1.0, typeof(string), "UNIT_WITH_SLASH", null);

            // The pictogram dictionary is merged only when one is returned.
            var img = GetPictogram(new System.Windows.Size(90, 90), 10);
            if (img != null)
                Resources.MergedDictionaries.Add(img);

            // Nulls become empty strings so that the text boxes and the saved XML get real values.
            if (myData.Name == null)
                myData.Name = string.Empty;
            myName.Text = myData.Name;

            if (myData.Description == null)
                myData.Description = string.Empty;
            if (myData.Author == null)
                myData.Author = string.Empty;

            myDescript.Text = myData.Description;
            myAuthor.Text = myData.Author;

            // DesignCode 
            myDesignCode.ItemsSource = designCodeCollection;
            // If no key matches, FirstOrDefault yields a default pair rather than null.
            myDesignCode.SelectedItem = designCodeCollection.FirstOrDefault(x=>x.Key == myData.DesignCode);
            // Attached after the initial selection, so setting it above does not replace the
            // loaded materials with defaults.
            myDesignCode.SelectionChanged += myDesignCode_SelectionChanged;
                         
            myAnnexType.ItemsSource = annexTypeCollection;
            myAnnexType.SelectedItem = annexTypeCollection.FirstOrDefault(t=>t.Key == myData.AnnexCode);
            annexTypeRow.Height = new GridLength(0);

            // Wall and diaphragm topologies need a connection owner and the 1D member needs a 1D
            // model; the empty project is disabled only when the owner is neither.
            if (!owner.IsConnection)
            {
                wallTopo.IsEnabled = false;
                diaphragmTopo.IsEnabled = false;
            }
        
            if (!owner.IsModel1D)
                member1DTopo.IsEnabled = false;

            if (!owner.IsConnection)
            {
                if (!owner.IsModel1D)
                    newEmpty.IsEnabled = false;
            }
            MaterialRefresh();
        }

        /// <summary>
        /// Any change of design code replaces all three materials with that code's defaults,
        /// discarding materials picked earlier.
        /// </summary>
        private void myDesignCode_SelectionChanged(object sender, object e)
        {
            // A new selection sets default ProjectData, ProjectDataCbfem and ProjectDataCbfemPs
            MaterialData tempProjData = new MaterialData() {
                Material = PlugIn.MainEditorVM.GetDefaultMaterial(((KeyValuePair<CodeType, string>)myDesignCode.SelectedItem).Key) };
            myData.ProjectData = tempProjData;

            MaterialData tempProjDataCbfem = new MaterialData() {
                Material = PlugIn.MainEditorVM.GetDefaultMaterialCbfem(((KeyValuePair<CodeType, string>)myDesignCode.SelectedItem).Key) };
            myData.ProjectDataCbfem = tempProjDataCbfem;

            MaterialData tempProjDataCbfemPs = new MaterialData() {
                Material = PlugIn.MainEditorVM.GetDefaultMaterialCbfemPs(((KeyValuePair<CodeType, string>)myDesignCode.SelectedItem).Key) };
            myData.ProjectDataCbfemPs = tempProjDataCbfemPs;

            annexTypeRow.Height = new GridLength(0);
            MaterialRefresh();
        }

        private void MaterialRefresh()
        {
            // ProjectData must be non-null here; the reinforcement and prestress entries may be
            // null and then show empty text.
            string materialName = myData.ProjectData.GetDescription(); 
            myMater.Text = materialName;

            string reinfName = myData.ProjectDataCbfem == null ? string.Empty : myData.ProjectDataCbfem.GetDescription();
            myReinforcement.Text = reinfName;

            // The prestress row appears only with the license switch on and EC selected; every
            // other path falls through to collapse it.
            if (HasPrestressingLicense())
            {
                if (myDesignCode.SelectedItem != null && ((KeyValuePair<CodeType, string>)myDesignCode.SelectedItem).Key == CodeType.EC)
                {
                    myPrestressText.Visibility = myPrestressCombo.Visibility = Visibility.Visible;
                    myPrestress.Text = myData.ProjectDataCbfemPs != null ? myData.ProjectDataCbfemPs.GetDescription() : string.Empty;
                    return;
                }
            }

            myPrestressText.Visibility = myPrestressCombo.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shared by the create buttons; each button's Tag names the design to build.
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            myData.Name = myName.Text;
            myData.Description = myDescript.Text;
            myData.Author = myAuthor.Text;
            // Both combos must have a selection, or these casts fail.
            myData.DesignCode = ((KeyValuePair<CodeType, string>)myDesignCode.SelectedItem).Key;
            myData.AnnexCode = ((KeyValuePair<AnnexType, string>)myAnnexType.SelectedItem).Key;

            // For a new project the editor initializes it first and receives CreateDRDesign as the
            // continuation to run afterwards.
            if (newProject)
                myOwner.InitializeNewProject(myData, () => CreateDRDesign((string)((RadButton)sender).Tag));
            else
            {
                string param = (string)((RadButton)sender).Tag;
                CreateDRDesign(param);
            }

            // Runs right after the request is made, whatever the outcome of creation.
            SaveSetting(myData);
        }

        /// <summary>
        /// The Tag is compared with the two UI strings; any other value is passed on as the CBFEM
        /// parameter, and the dialog closes only when that call reports true.
        /// </summary>
        private void CreateDRDesign(string param)
        {
            if (param == CI.CommonUI.UIStrings.CreateDesignButtonDRD)
                myOwner.CreateNewDRDesign(myData, () =>
                {
                    myCallback?.Invoke(true);
                    Close();
                });
            else if (param == CI.CommonUI.UIStrings.CreateDesignButtonFrame)
                myOwner.CreateNewFrameDesign(myData, () =>
                {
                    myCallback?.Invoke(true);
                    Close();
                });
            else
            {
                myOwner.CreateNewCBFEMDesign(param, myData, (bool b) =>
                {
                    if (b)
                    {
                        myCallback?.Invoke(true);
                        Close();
                    }
                });
            }
        }

        /// <summary>
        /// Setting DialogResult closes the modal window after the callback has been told false.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            myCallback?.Invoke(false);
            DialogResult = false;
        }

        /// <summary>
        /// A null result means the picker was cancelled; a chosen material is added to the
        /// project's materials before it is assigned and shown.
        /// </summary>
        private void Click_Material(object sender, RoutedEventArgs e)
        {
            myData.ProjectData.ViewModel.ShowMatSelectDialog((ret)=>
            {
                if (ret != null)
                {
                    MaterialALtManager.AddMaterials(ret, this.myData.ProjectData.ViewModel.Project);
                    myData.ProjectData.Material = ret;
                    MaterialRefresh();
                }
            }, false);
        }

        /// <summary>
        /// Same flow as Click_Material, applied to the reinforcement data.
        /// </summary>
        private void Click_Reinforcement(object sender, RoutedEventArgs e)
        {
            myData.ProjectDataCbfem.ViewModel.ShowMatSelectDialog((ret) =>
            {
                if (ret != null)
                {
                    MaterialALtManager.AddMaterials(ret, this.myData.ProjectDataCbfem.ViewModel.Project);
                    myData.ProjectDataCbfem.Material = ret;
                    MaterialRefresh();
                }
            }, false);
        }

        /// <summary>
        /// Same flow, applied to the prestressing data.
        /// </summary>
        private void Click_Prestress(object sender, RoutedEventArgs e)
        {
            myData.ProjectDataCbfemPs.ViewModel.ShowMatSelectDialog((ret) =>
            {
                if (ret != null)
                {
                    MaterialALtManager.AddMaterials(ret, this.myData.ProjectDataCbfemPs.ViewModel.Project);
                    myData.ProjectDataCbfemPs.Material = ret;
                    MaterialRefresh();
                }
            }, false);
        }

        private void SaveSetting(PlugIn.MainEditorVM.WizardData setting)
        {
            // Works on a clone so that blanking the personal fields leaves the live wizard data
            // untouched.
            PlugIn.MainEditorVM.WizardData dataToSave = (PlugIn.MainEditorVM.WizardData)setting.Clone();
            dataToSave.Name = string.Empty;
            dataToSave.Description = string.Empty;
            dataToSave.Author = string.Empty;
            XmlSerializer formatter = new XmlSerializer(typeof(PlugIn.MainEditorVM.WizardData));

            StringBuilder builder = new StringBuilder();
            StringWriter textWriter = new StringWriter(builder);

            formatter.Serialize(textWriter, dataToSave);

            // The XML text is stored in a user setting and written out at once.
            Properties.Settings.Default.WizardSettings = builder.ToString();
            Properties.Settings.Default.Save();

            textWriter.Close();
        }

        /// <summary>
        /// Null or empty settings give a fresh object; XML that fails to deserialize shows a
        /// message and also yields a fresh object.
        /// </summary>
        private PlugIn.MainEditorVM.WizardData LoadSetting() 
        {
            string xmlString = Properties.Settings.Default.WizardSettings;
 
            if (xmlString == null || xmlString == String.Empty)
                return new PlugIn.MainEditorVM.WizardData();

            XmlSerializer formatter = new XmlSerializer(typeof(PlugIn.MainEditorVM.WizardData));
            XmlReader reader = XmlReader.Create(new StringReader(xmlString));
            try
            {
                return (PlugIn.MainEditorVM.WizardData)formatter.Deserialize(reader);
            }
            catch
            {
                MessageBoxResult result = MessageBox.Show("Previous settings in the wizard is not correct. It will be cleared.");
            }
            return new PlugIn.MainEditorVM.WizardData();
        }

        /// <summary>
        /// On focus loss, text that fails to parse leaves both the stored cover and the text
        /// unchanged.
        /// </summary>
        private void Cover_LostFocus(object sender, RoutedEventArgs e)
        {
            bool d = false;
            double x = 0.0;

            try
            {
                d = double.TryParse((sender as TextBox).Text, out x);
            }
            catch (Exception)
            {
            }

            if (d)
            {
                CI.Common.UnitConverters.PLConverter conv = new CI.Common.UnitConverters.PLConverter();
                // A negative value is rejected and the text is reset to the stored cover.
                if (x < 0.0)
                {
                    MessageBoxResult result = MessageBox.Show("Concrete cover difference requires a non-negative value");
                    cover.Text = (string)conv.Convert(myData.ConcreteCover, typeof(double), null, null);
                    return;
                }
                // The typed number is converted back with the same unit parameter as the label, so
                // the stored value matches the unit the user sees.
                myData.ConcreteCover = (double)(conv.ConvertBack(x, typeof(double), "UNIT_WITH_SLASH", null));
            }
        }

        /// <summary>
        /// Reads the license ini entry under key 1031; any nonzero value enables prestressing,
        /// while a missing or zero entry does not.
        /// </summary>
        private bool HasPrestressingLicense()
        {
            object pswitch = default;
            if (LicenseManager.Instance.Ini.TryGetValue(1031, out pswitch))
            {
                // The entry must hold a uint for this cast to succeed.
                if (pswitch != null && (uint)pswitch > 0)
                    return true;
            }
            return false;
        }
    }
}
