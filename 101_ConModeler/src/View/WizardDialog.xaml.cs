/*
 * A modal dialog that collects a connection's name, description, design code and material. It then
 * asks the owning view model to create either an empty connection or one from a topology group.
 * When no data is passed in, it starts from saved settings and saves the choices back. When data
 * is passed in, code and material are locked. The callback receives true once creation finishes
 * and the dialog closes, and false on cancel.
 */
using ConModeler.PlugIn;
using SyneLin.Controls;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using SyneLin.WsLibCssClient;
using System.Xml.Serialization;
using System.Xml;
using SyneLin.WsLibCssService;
using ConModeler.Properties;
using System.Windows.Input;

namespace ConModeler.View
{
  	/// <summary>
	/// Interaction logic for WizardDialog.xaml
	/// </summary>
	public partial class WizardDialog : ModalDialogWindow
    {
        Action<bool> myCallback;
        ConEditorVM myOwner;
        ConEditorVM.WizardData myData;
        private bool newProject;
        /// <summary>
        /// These are the design codes offered in the combo box, each paired with the label shown
        /// for it; only these three can be selected.
        /// </summary>
        Dictionary<CodeType, string> designCodeCollection = new Dictionary<CodeType, string>
        {
            { CodeType.EC, "EN"},
            { CodeType.AISC, "AISC"},
            { CodeType.CAN , "CSA"}
        };
        public WizardDialog(ConEditorVM owner, ConEditorVM.WizardData data, Action<bool> onResult)
        {
            myOwner = owner;
            myData = data;
            myCallback = onResult;

            InitializeComponent();

            // Null data means a new project: the defaults come from stored settings, and
            // newProject later routes creation through SetDesignCode. Otherwise material and
            // design code are frozen.
            if (myData == null)
            {
                myData = LoadSetting();
                newProject = true;
            }
            else
            {
                myData.IsMatEditable = false;
                myMaterButton.IsEnabled = false;
                myDesignCode.IsEnabled = false;
            }
            

            var dictionary = ImageSelectionButtonStyle.GetRadButtonStyle(new Size(90, 90), 10);

            if (dictionary != null)
                this.Resources.MergedDictionaries.Add(dictionary);

            MaterialRefresh();

            if (myData.Name == null) myData.Name = string.Empty;
            if (myData.Description == null) myData.Description = string.Empty;
            myName.Text = myData.Name;
            myDescript.Text = myData.Description;

            

            myDesignCode.ItemsSource = designCodeCollection;
            myDesignCode.SelectedItem = designCodeCollection.FirstOrDefault(x => x.Key == myData.Code);
            // The handler is attached only after the initial selection is set, so opening the
            // dialog does not replace the loaded material with a default one.
            myDesignCode.SelectionChanged += myDesignCode_SelectionChanged;
        }

        private void myDesignCode_SelectionChanged(object sender, object e)
        {
            // Changing the code discards the current material and substitutes the default steel
            // for the newly selected code.
            myData.Material = new MaterialData() { IdMprl = MaterialMprlData.DefaultSteel(((KeyValuePair<CodeType, string>)myDesignCode.SelectedItem).Key) };
            MaterialRefresh();
        }

        void MaterialRefresh()
        {
            myMater.Text = this.myData.Material.ReadName();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            myData.Name = myName.Text;
            myData.Description = myDescript.Text;
            myData.Code = ((KeyValuePair<CodeType, string>)myDesignCode.SelectedItem).Key;

            // For a new project the design code and subcode are applied first, and the joint is
            // created in their completion callback; the clicked button's command parameter chooses
            // what to create.
            if (newProject && myData != null)
            {
                myOwner.SetDesignCode(this.myData.Code, this.myData.Subcode, () =>
                {
                    string param = (string)((Telerik.Windows.Controls.RadButton)sender).CommandParameter;
                    CreateJoint(param);
                });
            }
            else
            {
                string param = (string)((Telerik.Windows.Controls.RadButton)sender).CommandParameter;
                CreateJoint(param);
            }

           // Only data that came from LoadSetting has IsMatEditable set by this class, so defaults
           // are saved for new projects and never when existing data is edited.
           if (myData.IsMatEditable)
                SaveSetting(myData);
        }

        private void CreateJoint(string param)
        {
            // "NewEmpty" creates an empty connection; any other parameter goes to TopologyGroup,
            // and the dialog stays open when that call reports false.
            if (param == "NewEmpty")
                myOwner.NewEmptyConn(myData, () =>
                {
                    if (myCallback != null)
                        myCallback(true);
                    Close();
                });
            else
            {
                myOwner.TopologyGroup(param, myData, (b) =>
                {
                    if (b)
                    {
                        if (myCallback != null)
                            myCallback(true);
                        Close();
                    }
                });
            }
        }


        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (myCallback != null)
                myCallback(false);
            DialogResult = false;
        }

        private void Click_Material(object sender, RoutedEventArgs e)
        {
            // The picker starts from the current material; a null result leaves it unchanged,
            // while a new result takes over the old Id before replacing it.
            MprlNavigator.MaterialTypeDialog(myData.Material.IdMprl, (MaterialMprlData ret) => {
                if (ret != null)
                {
                    ret.Id = myData.Material.IdMprl.Id;
                    myData.Material.IdMprl = ret;

                    MaterialRefresh();
                }
            }, false);
        }

        public static void SaveSetting(ConEditorVM.WizardData setting)
        {
            // A clone is stored with name and description blanked, so only the other choices
            // become the next wizard's defaults and the live data is left untouched.
            ConEditorVM.WizardData save = (ConEditorVM.WizardData)setting.Clone();
            save.Name = string.Empty;
            save.Description = string.Empty;


            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ConEditorVM.WizardData));
            StringBuilder sBuilder = new StringBuilder();
            StringWriter sw = new StringWriter(sBuilder);
            xmlSerializer.Serialize(sw, save);
            Settings.Default.DefaultWizardSetting = sBuilder.ToString();
            Settings.Default.Save();
            sw.Close();

        }

        public static ConEditorVM.WizardData LoadSetting()
        {
            string setting = Settings.Default.DefaultWizardSetting;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ConEditorVM.WizardData));
            // DTD processing is prohibited and no resolver is set, so the stored XML cannot pull
            // in external entities.
            XmlReader reader = new XmlTextReader(new StringReader(setting)) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            try
            {
                var ret = (ConEditorVM.WizardData)xmlSerializer.Deserialize(reader);
                ret.IsMatEditable = true;
                return ret;
            }
            catch
            {
                // Any failure to read the setting shows a message and falls back to
                // WizardData.Default; IsMatEditable is not set on that path.
                MessageBox.Show("wizard Setting canot be read correctly. It is probably out of date.");
            }

            return ConEditorVM.WizardData.Default;
        }
    }
}
