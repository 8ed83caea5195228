/*
 * Exposes a set of view-visibility and modeler-mode flags, and drives the saving and loading of
 * project files and results for the single-check view model. The save and load pairs split the
 * work in two: an Async method opens a progress dialog, and the plain method does the work and
 * then signals the dialog in a finally block. SaveProjectAs and SaveProject choose between the
 * program's own save (SaveProjectData) and the modeler's SaveAs. That choice depends on the
 * IsRCSFrom* flags and on the file extension. UpdateCrossSectionProperties picks the editing view
 * model shown in the "ResultPreview" view of DataRegion. NewProject replaces the current project
 * after offering to save it, and RefreshAfterNewProject rebinds regions, selection, commands and
 * display state to a newly loaded project.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.IO;
using System.Xml.Schema;

using GALVENO.SDK;
using GALVENO.SDK.Model;
using GALVENO.SDK.Proxy;
using GALVENO.UI.Common;
using GALVENO.SDK.Plugins;
using Microsoft.Win32;

using Visibility = System.Windows.Visibility;
using GALVENO.UI.StructureModel;
using GALVENO.UI3D;
using GALVENO.CoreServices.ServicePoint.ViewModels;
using CI.Common;
using Unity;
using GALVENO.ConcreteResults;
using GALVENO.Concrete.CheckProject;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcProjectsPres;
using GALVENO.ConcServicePresentation;
using GALVENO.CrossSectionPresent.Presenter2D;
using System.Windows.Threading;
using CI.Geometry;
using CI.DataModel;
using GALVENO.Services.Concrete.DataModel;
using GALVENO.Services.Concrete.DataServices;
using GALVENO.Concrete.Main;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.RcsEurocodes.ReinforcedSection;
using GALVENO.UI.Services.Protocol;
using SyneLin.Common;
using Prism.Commands;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;
using CI.ProjectData;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation;
using GALVENO.Services.RcsEurocodes.ServicePoint;
using GALVENO.Services.Concrete.TemplateLoadSetup;
using SyneLin.OpenModel;
using DataContracts.ConcreteAccordance;
using System.Drawing.Imaging;
using CI.ControlLibraryWpf;
using GALVENO.CrossSection;
using GALVENO.GeomItemPresentation.MeshConfiguration;
using CI.Math;
using GALVENO.ReinfSectModelBase;
using GALVENO.ReinfSectPresenter.Presenter2D;
using GALVENO.ReinfSectResultsPresenter.Presenter2D;
using GALVENO.ReinforcedSection;
using GALVENO.ReinfSectFactory;
using CI.SceneDrw2D;
using GALVENO.TikZPreviewGenerator;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Editation;
using GALVENO.UI.Concrete.ServicePoint.Presenters.Section;
using GALVENO.UI.Services;
using GALVENO.UI.Services.Protocol.Design;
using Prism.Events;
using Prism.Regions;
using Prism.Logging;
using Window = System.Windows.Window;
using Control = System.Windows.Controls.Control;
using CalculationControl = GALVENO.ServiceTypes.CalculationControl;

namespace GALVENO.UI.Concrete.ServicePoint
{
	#region ViewModel

    public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, GALVENO.UI.Common.IServiceViewModel, IDisposable
    {

        /// <summary>
        /// True when the project's RcsModeler lists the Viewer functionality. When Project is not a
        /// SingleCheckProject, or it has no modeler, this returns true, so SaveVisibility and the
        /// TD branches of SaveProjectAs treat that case as TD mode.
        /// </summary>
        public bool IsRCSFromTD
        {
            get 
            {
                SingleCheckProject project = Project as SingleCheckProject;
                if (project != null && project.RcsModeler != null)
                    return project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Viewer);
                return true;
            }
        }

        /// <summary>
        /// Same pattern as IsRCSFromTD but tests for the Plugin functionality. It also falls back
        /// to true when there is no SingleCheckProject or no modeler.
        /// </summary>
        public bool IsRCSFromPlugin
        {
            get 
            {
                SingleCheckProject project = Project as SingleCheckProject;
                if (project != null && project.RcsModeler != null)
                    return project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Plugin);
                return true;
            }
        }


        /// <summary>
        /// Same pattern, testing for BLRPlugin. Without a SingleCheckProject or a modeler it
        /// returns true, like the other two IsRCSFrom* flags.
        /// </summary>
        public bool IsRCSFromBLRPlugin
        {
            get
            {
                SingleCheckProject project = Project as SingleCheckProject;
                if (project != null && project.RcsModeler != null)
                    return project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.BLRPlugin);
                return true;
            }
        }


        /// <summary>
        /// Collapsed removes the bound element from layout entirely, instead of only hiding it as
        /// Hidden would.
        /// </summary>
        public Visibility IsStandAloneRCSVisibility
        {
            get
            {
                return IsStandAloneRCS ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Save is shown in stand-alone mode or TD mode. Because IsRCSFromTD falls back to true,
        /// Save is also visible while no modeler is attached.
        /// </summary>
        public Visibility SaveVisibility
        {
            get
            {
                return IsStandAloneRCS || IsRCSFromTD ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        #region Visibility Listing Properties
        
        /// <summary>
        /// Every visibility property in this region follows the same pattern. PropertyChanged is
        /// raised only when the value really changes, and the event string must equal the property
        /// name for WPF bindings to pick up the change.
        /// </summary>
        public Visibility BtnTendonsVisibility
        {
            get{ return btnTendonsVisibility; }
            set
            {
                if(value != btnTendonsVisibility)
                {
                    btnTendonsVisibility = value;
                    this.OnPropertyChanged("BtnTendonsVisibility");
                }
            }
        }
        public Visibility BtnColumnDataVisibility
        {
            get{ return btnColumnDataVisibility; }
            set
            {
                if (value != btnColumnDataVisibility)
                {
                    btnColumnDataVisibility = value;
                    this.OnPropertyChanged("BtnColumnDataVisibility");
                }
            }
        }
        public Visibility BtnBeamDataVisibility
        {
            get { return btnBeamDataVisibility; }
            set
            {
                if (value != btnBeamDataVisibility)
                {
                    btnBeamDataVisibility = value;
                    this.OnPropertyChanged("BtnBeamDataVisibility");
                }
            }
        }
        public Visibility BtnDesignMemberVisibility
        {
            get { return btnDesignMemberVisibility; }
            set
            {
                if (value != btnDesignMemberVisibility)
                {
                    btnDesignMemberVisibility = value;
                    this.OnPropertyChanged("BtnDesignMemberVisibility");
                }
            }
        }
        public Visibility BtnFireResistanceVisibility
        {
            get { return btnFireResistanceVisibility; }
            set
            {
                if (value != btnFireResistanceVisibility)
                {
                    btnFireResistanceVisibility = value;
                    this.OnPropertyChanged("BtnFireResistanceVisibility");
                }
            }
        }
        public Visibility BtnTimeAxisVisibility
        {
            get { return btnTimeAxisVisibility; }
            set
            {
                if (value != btnTimeAxisVisibility)
                {
                    btnTimeAxisVisibility = value;
                    this.OnPropertyChanged("BtnTimeAxisVisibility");
                }
            }
        }
        public Visibility BtnActionStagesVisibility
        {
            get { return btnActionStagesVisibility; }
            set
            {
                if (value != btnActionStagesVisibility)
                {
                    btnActionStagesVisibility = value;
                    this.OnPropertyChanged("BtnActionStagesVisibility");
                }
            }
        }
        public Visibility BtnInitialsVisibility
        {
            get { return btnInitialsVisibility; }
            set
            {
                if (value != btnInitialsVisibility)
                {
                    btnInitialsVisibility = value;
                    this.OnPropertyChanged("BtnInitialsVisibility");
                }
            }
        }
        public Visibility BtnBeamForcesVisibility
        {
            get { return btnBeamForcesVisibility; }
            set
            {
                if (value != btnBeamForcesVisibility)
                {
                    btnBeamForcesVisibility = value;
                    this.OnPropertyChanged("BtnBeamForcesVisibility");
                }
            }
        }
        public Visibility BtnStressLimitationCheckVisibility
        {
            get { return btnStressLimitationCheckVisibility; }
            set
            {
                if (value != btnStressLimitationCheckVisibility)
                {
                    btnStressLimitationCheckVisibility = value;
                    this.OnPropertyChanged("BtnStressLimitationCheckVisibility");
                }
            }
        }
        public Visibility BtnDeflectionCheckVisibility
        {
            get { return btnDeflectionCheckVisibility; }
            set
            {
                if (value != btnDeflectionCheckVisibility)
                {
                    btnDeflectionCheckVisibility = value;
                    this.OnPropertyChanged("BtnDeflectionCheckVisibility");
                }
            }
        }
        public Visibility BtnFatigueCheckVisibility
        {
            get { return btnFatigueCheckVisibility; }
            set
            {
                if (value != btnFatigueCheckVisibility)
                {
                    btnFatigueCheckVisibility = value;
                    this.OnPropertyChanged("BtnFatigueCheckVisibility");
                }
            }
        }
        public Visibility BtnBrittleFailureCheckVisibility
        {
            get { return btnBrittleFailureCheckVisibility; }
            set
            {
                if (value != btnBrittleFailureCheckVisibility)
                {
                    btnBrittleFailureCheckVisibility = value;
                    this.OnPropertyChanged("BtnBrittleFailureCheckVisibility");
                }
            }
        }
        public Visibility BtnStiffnessCheckVisibility
        {
            get { return btnStiffnessCheckVisibility; }
            set
            {
                if (value != btnStiffnessCheckVisibility)
                {
                    btnStiffnessCheckVisibility = value;
                    this.OnPropertyChanged("BtnStiffnessCheckVisibility");
                }
            }
        }
        public Visibility BtnMNKappaDiagramVisibility
        {
            get { return btnMNKappaDiagramVisibility; }
            set
            {
                if (value != btnMNKappaDiagramVisibility)
                {
                    btnMNKappaDiagramVisibility = value;
                    this.OnPropertyChanged("BtnMNKappaDiagramVisibility");
                }
            }
        }
        public Visibility BtnSectionCheckDiagramVisibility
        {
            get { return btnSectionCheckDiagramVisibility; }
            set
            {
                if (value != btnSectionCheckDiagramVisibility)
                {
                    btnSectionCheckDiagramVisibility = value;
                    this.OnPropertyChanged("BtnSectionCheckDiagramVisibility");
                }
            }
        }
        public Visibility BtnShearCheckVisibility
        {
            get { return btnShearCheckVisibility; }
            set
            {
                if (value != btnShearCheckVisibility)
                {
                    btnShearCheckVisibility = value;
                    this.OnPropertyChanged("BtnShearCheckVisibility");
                }
            }
        }
        public Visibility BtnTorsionCheckVisibility
        {
            get { return btnTorsionCheckVisibility; }
            set
            {
                if (value != btnTorsionCheckVisibility)
                {
                    btnTorsionCheckVisibility = value;
                    this.OnPropertyChanged("BtnTorsionCheckVisibility");
                }
            }
        }
        public Visibility BtnInteractionCheckVisibility
        {
            get { return btnInteractionCheckVisibility; }
            set
            {
                if (value != btnInteractionCheckVisibility)
                {
                    btnInteractionCheckVisibility = value;
                    this.OnPropertyChanged("BtnInteractionCheckVisibility");
                }
            }
        }
        /// <summary>
        /// The event string repeats the property's own name, with the doubled "CheckCheck", and
        /// bindings have to use that exact name.
        /// </summary>
        public Visibility BtnSLSCheckCheckVisibility
        {
            get { return btnSLSCheckCheckVisibility; }
            set
            {
                if (value != btnSLSCheckCheckVisibility)
                {
                    btnSLSCheckCheckVisibility = value;
                    this.OnPropertyChanged("BtnSLSCheckCheckVisibility");
                }
            }
        }
        public Visibility BtnCrackWidthVisibility
        {
            get { return btnCrackWidthVisibility; }
            set
            {
                if (value != btnCrackWidthVisibility)
                {
                    btnCrackWidthVisibility = value;
                    this.OnPropertyChanged("BtnCrackWidthVisibility");
                }
            }
        }
        public Visibility BtnDetailingCheckVisibility
        {
            get { return btnDetailingCheckVisibility; }
            set
            {
                if (value != btnDetailingCheckVisibility)
                {
                    btnDetailingCheckVisibility = value;
                    this.OnPropertyChanged("BtnDetailingCheckVisibility");
                }
            }
        }
        #region CL Commands

        public Visibility BtnLinearStressVisibility
        {
            get { return btnLinearStressVisibility; }
            set
            {
                if (value != btnLinearStressVisibility)
                {
                    btnLinearStressVisibility = value;
                    this.OnPropertyChanged("BtnLinearStressVisibility");
                }
            }
        }

        #endregion


        #endregion

        #region SAVE XML backup

        /// <summary>
        /// Runs SaveDataXML inside a progress dialog. The dialog passes its completion function as
        /// the second callback argument, and that function is wrapped and handed to SaveDataXML,
        /// which calls it when the work ends.
        /// </summary>
        private void SaveDataXMLAsync()
        {
            var wsDal = new WsServiceConfigurableDal();
            wsDal.ProgressDialog(Properties.Resources.IDEAConcrete, Properties.Resources.SaveData, false, (disp, func) =>
            {
                SaveDataXML(() =>
                {
                    func();
                });
            });
        }

        /// <summary>
        /// Serializes the project as XML to ProjectPathName, then saves the results. The completion
        /// action runs in finally, so the progress dialog is released even when saving throws; the
        /// exception still propagates after that.
        /// </summary>
        private void SaveDataXML(Action act)
        {          
            try
            {
                // The project is written before the results. If XmlSerialize throws, SaveResults
                // is never reached.
                this.Project.XmlSerialize(this.Project.ProjectPathName, true);
                this.SaveResults(true);
            }
            finally
            {
                if (act != null)
                    act();
            }
        }

        #endregion

        #region SAVE

        /// <summary>
        /// Same progress-dialog wrapper as SaveDataXMLAsync, but it runs the regular project save.
        /// </summary>
        private void SaveDataAsync()
        {
            var wsDal = new WsServiceConfigurableDal();
            wsDal.ProgressDialog(Properties.Resources.IDEAConcrete, Properties.Resources.SaveData, false, (disp, func) =>
            {
                SaveData(() =>
                {
                    func();
                });
            });
        }

        /// <summary>
        /// Saves the project to its current path and calls the completion action in finally,
        /// whether or not the save throws.
        /// </summary>
        private void SaveData(Action act)
        {        
            try
            {
                this.Project.SaveProject(this.Project.ProjectPathName, true, true);
            }            
            finally
            {
                if (act != null)
                    act();
            }
        }

        /// <summary>
        /// Forwards the flag unchanged to the project's own SaveResults.
        /// </summary>
        void SaveResults(bool old)
        {
            this.Project.SaveResults(old);
        }

        #endregion

        #region LOAD

        /// <summary>
        /// When no results file exists for the given flag, this returns at once: no dialog opens
        /// and the calculation status stays as it was.
        /// </summary>
        void LoadResultsAsync(bool rcr)
        {
            if (!File.Exists(this.Project.GetResultsPath(rcr)))
            {
                return;
            }

            // LoadResults is run inside the progress dialog, with the dialog's completion function
            // passed through as its action.
            var wsDal = new WsServiceConfigurableDal();
            wsDal.ProgressDialog(Properties.Resources.IDEAConcrete, Properties.Resources.LoadResults, false, (disp, func) =>
            {
                LoadResults(rcr, () =>
                {
                    func();
                });
            });

        }

        /// <summary>
        /// Loads the results, marks the view model as calculated and refreshes every section's
        /// results. If the load throws, the status and the section views stay unchanged, but the
        /// completion action still runs.
        /// </summary>
        void LoadResults(bool rcr, Action act)
        {
            try
            {
                this.Project.LoadResults(rcr);
                // The status is set only after Project.LoadResults returns, so a failed load never
                // marks the project as calculated.
                this.CurrentCalculationStatus = CalculationControl.CalculationStatus.WasCalculated;
                foreach (ISingleCheckSection section in this.Project.Sections)
                    this.SectionsViewModel.RefreshResults(section);
            }
            finally
            {
                if (act != null)
                    act();
            }
        }
        #endregion

        #region Manage project

        #region OPEN & CLOSE
        /// <summary>
        /// Shows the project dialog modally, with this view model as its DataContext, so the
        /// dialog's bindings act on this instance and may set Project. The dialog's own result is
        /// ignored. The return value is false when no project exists afterwards, and otherwise
        /// equals IsProjectReady.
        /// </summary>
        public bool ShowProjectOpenDlg()
        {
            ProjectControl dlg = new ProjectControl(container);
            dlg.Title = Properties.Resources.InitialDialogTitle;
            dlg.DataContext = this;

            dlg.ShowDialog();

            if (this.Project == null)
                return false;
          
            return this.Project.IsProjectReady;
        }
        #endregion

        #region SAVE
        /// <summary>
        /// Asks for a target file and saves the project there. It returns false when the dialog is
        /// cancelled and true once a file was chosen, whichever save branch then runs.
        /// </summary>
        public bool SaveProjectAs()
        {
            var dlg = new Microsoft.Win32.SaveFileDialog();

            string filter = null;

            if (this.IsRCSFromTD)
            {
                // In TD mode the filter starts with the first description/pattern pair of the
                // modeler's filter. For example, "A|*.a|B|*.b" becomes "A|*.a|", and the resource
                // filter is appended after it.
                string pluginfliter = this.Project.RcsModeler.SaveFileFilter();
                if (!string.IsNullOrEmpty(pluginfliter))
                {
                    string[] strs = pluginfliter.Split('|');
                    // A modeler filter with fewer than two parts adds nothing, so filter stays
                    // null.
                    if (strs.Length > 1)
                        filter = strs[0] + "|" + strs[1] + "|";
                }
            }

            // When filter is still null, += yields just the resource string, because C#
            // concatenation treats null as empty.
            if (this.Project.StudentVersionData.IsEnabledExport)
            {
                filter += Properties.Resources.OpenSaveFileDialogFilter;
            }
            else
            {
                filter += Properties.Resources.OpenSaveFileDialogFilterDisableExport;
            }

            dlg.Filter = filter;

            dlg.Title = string.Format(Properties.Resources.SaveFileAsDialogTitle, IdeaConcreteName);

            // With no file name, a placeholder name from the resources is offered.
            if (string.IsNullOrEmpty(this.Project.ProjectFileName))
            {
                dlg.FileName = Properties.Resources.NoNameProjectFile;
            }
            else
            {
                // Otherwise the full path is preferred over the bare file name. The extension is
                // stripped so the dialog can apply the extension of the chosen filter; for
                // example, "beam.rcs" is offered as "beam".
                string path = string.IsNullOrEmpty(this.Project.ProjectPathName) ?
                                                  this.Project.ProjectFileName : this.Project.ProjectPathName;

                if (!string.IsNullOrEmpty(path))
                {
                    string extension = System.IO.Path.GetExtension(path);
                    if (!string.IsNullOrEmpty(extension))
                        path = path.Substring(0, path.Length - extension.Length);
                }
                dlg.FileName = path;
            }
            // ShowDialog returns bool?, and both false and null count as cancel. On cancel nothing
            // on the project changes.
            bool? dlgRes = dlg.ShowDialog();
            if (!dlgRes.GetValueOrDefault())
            {
                return false;
            }
            // The chosen path is stored before any writing. The extension is then read from
            // ProjectFileName and lower-cased, so the comparisons below ignore case.
            this.Project.ProjectPathName = dlg.FileName;

            string extnew = System.IO.Path.GetExtension(this.Project.ProjectFileName).ToLower();
            // When export is disabled the project is always written as .norrivio, whatever
            // extension was typed.
            if (!this.Project.StudentVersionData.IsEnabledExport)
            {
                extnew = ".norrivio";
            }
            // In stand-alone or plugin mode, the window title is refreshed and the project is
            // saved by this program, with false as the second argument.
            if (this.IsStandAloneRCS || this.IsRCSFromPlugin || this.IsRCSFromBLRPlugin)
            {
                // The main window is resolved from the container under the name "MainView". Its
                // title is refreshed only when that resolution returns a window.
                Window mainView = this.container.Resolve<Window>("MainView");
                if (mainView != null)
                    mainView.Title = this.WindowTitle;
                this.SaveProjectData(extnew, false);
            }

            // In TD mode the native extensions (.norrivio, .rcs, .xml) are saved by this program.
            // Any other extension is handed to the modeler's SaveAs using the full chosen file
            // name.
            if (this.IsRCSFromTD)
            {
                // The native extensions are saved by this program with true as the second
                // argument, unlike the stand-alone branch above.
                if(extnew == ".norrivio" || extnew == ".rcs" || extnew == ".xml")
                {
                    this.SaveProjectData(extnew, true);
                }
                else
                {
                    Window mainView = this.container.Resolve<Window>("MainView");
                    if (mainView != null)
                        mainView.Title = this.WindowTitle;
                    // The modeler receives the full name picked in the dialog, including its
                    // extension.
                    this.Project.RcsModeler.SaveAs(dlg.FileName);
                }
                
            }


            return true;
        }

        /// <summary>
        /// Saves to the existing file when there is one, and otherwise delegates to SaveProjectAs.
        /// </summary>
        public bool SaveProject()
        {

            if (string.IsNullOrEmpty(this.project.ProjectFileName))
            {
                // An unnamed project goes through SaveProjectAs, so a cancelled dialog returns
                // false here too.
                return this.SaveProjectAs();

            }

            // The save format follows the current file's extension, lower-cased. This path always
            // returns true.
            string extnew = System.IO.Path.GetExtension(this.project.ProjectFileName).ToLower();

            SaveProjectData(extnew, false);
            return true;
        }



        /// <summary>
        /// Closes the project when one exists. The Project reference itself is not cleared here.
        /// </summary>
        public void CloseProject()
        {
            if (this.Project != null)
            {
                this.Project.Close();
            }
        }
        #endregion
        #endregion




        /// <summary>
        /// Opens the editor window modally, owned by the application's main window, so it stays in
        /// front and blocks input to that window. Any exception from creating or showing it is
        /// reported in an error message box and not rethrown.
        /// </summary>
        private void OpenMprlEditor()
        {
            try
            {
                SyneLin.MprlEditor.MainWindow mprlWindow = new SyneLin.MprlEditor.MainWindow();
                mprlWindow.Owner = Application.Current.MainWindow;
                mprlWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, PrideZa.Translation.Resources.OpenMprlEditor, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Refreshes the concrete setup from the project's general and concrete data. It does
        /// nothing when the project has no setup.
        /// </summary>
        public void UpdateConcreteSetup()
        {
            if (this.Project.ConcreteSetup != null)
            {
                this.Project.ConcreteSetup.UpdateConcreteSetup(this.Project.ProjectData,
                                                               this.Project.ProjectDataConcrete);
            }
        }


        #region Methods

        /// <summary>
        /// Chooses the editing view model for the "ResultPreview" view in DataRegion and activates
        /// that view. It acts only in the CssShape, CssReinforcement and CssTendon states. A null
        /// tag is replaced by the name of the current state.
        /// </summary>
        public void UpdateCrossSectionProperties(string typeTagObject)
        {
            if(this.ControlerState == ConcServicePresentStateEnum.CssShape
                || this.ControlerState == ConcServicePresentStateEnum.CssReinforcement
                || this.ControlerState == ConcServicePresentStateEnum.CssTendon)
            {
                object content = null;
                // The view is looked up by name and cast with as, so anything that is not a
                // Control gives null.
                Control res = RegionManager.Regions["DataRegion"].GetView("ResultPreview") as Control;

                // Example: a null tag in the CssTendon state becomes "CssTendon". The tags
                // "CssStirrup" and "CssLoopedBar" only arrive when a caller passes them in.
                if (typeTagObject == null)
                {
                    if (this.ControlerState == ConcServicePresentStateEnum.CssShape)
                    {
                        typeTagObject = "CssShape";
                    }
                    else if (this.ControlerState == ConcServicePresentStateEnum.CssReinforcement)
                    {
                        typeTagObject = "CssReinforcement";
                    }
                    else if(this.ControlerState == ConcServicePresentStateEnum.CssTendon)
                    {
                        typeTagObject = "CssTendon";
                    }
                    else
                    {
                        typeTagObject = "";
                    }
                }


                // The first selection needs both a reinforced section and its cross-section. Each
                // view-model collection is created lazily, once, and re-initialized on every call,
                // so the same instance is reused across section changes.
                if (this.SelectedSingleCheckSection.ReinfSection != null && this.SelectedSingleCheckSection.ReinfSection.CrossSection != null)
                {
                    if (typeTagObject.Equals("CssShape"))
                    {
                        this.InitializeCssComponentVM();
                        content = this.cssComponentsVM;
                    }
                    else if (typeTagObject.Equals("CssReinforcement"))
                    {
                        // The long-reinforcement collection gets the modeler and the
                        // material-library control only when it is first created. Later calls
                        // reuse it and only call Initialize again.
                        if (this.longLayersVM == null)
                            this.longLayersVM = new CssLongReinfLayersVMCollection(this.Project.RcsModeler, this.GetMatMprlToProjectControl());
                        this.longLayersVM.Initialize(this.SelectedSingleCheckSection.ReinfSection, this.Project.ConcreteSetup, null, null, this.SelectedSingleCheckSection.CheckMember, this.SelectedSingleCheckSectionLcsRotation());
                        // The default bent-up distance is assigned after each Initialize, so it
                        // always reflects the section that was just loaded.
                        this.longLayersVM.DefaultBentUpDistance = GetDefaultBentUpDistance();
                        content = this.longLayersVM;
                    }
                    else if (typeTagObject.Equals("CssStirrup"))
                    {
                        // The stirrup collection is built once and then initialized from the
                        // selected section's stirrups.
                        if (this.stirrupsVM == null)
                            this.stirrupsVM = new StirrupsVMCollection(this.GetMatMprlToProjectControl());
                        this.stirrupsVM.Initialize(this.SelectedSingleCheckSection.ReinfSection.ShearReinf.Stirrups, null);
                        content = this.stirrupsVM;
                    }
                    else if (typeTagObject.Equals("CssLoopedBar"))
                    {
                        // The looped-bar collection is built once and then initialized from the
                        // selected section's looped bars.
                        if (this.loopedBarLayerVM == null)
                            this.loopedBarLayerVM = new LoopedBarLayersVMCollection(this.GetMatMprlToProjectControl());
                        this.loopedBarLayerVM.Initialize(this.SelectedSingleCheckSection.ReinfSection.ShearReinf.LoopedBars, null, null);
                        content = this.loopedBarLayerVM;
                    }
                    else if (typeTagObject == null && this.ControlerState == ConcServicePresentStateEnum.CssTendon || typeTagObject.Equals("CssTendon"))
                    {
                        if (this.tendonsVM == null)
                            this.tendonsVM = new CssTendonLayersVMCollection(this.Project.RcsModeler, this.GetMatMprlToProjectControl());

                        // lcsEditable is true when the modeler lists DefinesTendonsCS, and it is
                        // passed negated as the last Initialize argument.
                        bool lcsEditable = this.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.DefinesTendonsCS);

                        this.tendonsVM.Initialize(this.SelectedSingleCheckSection.ReinfSection, this.SelectedSingleCheckSection.ReinfSection.TendonLayers, this.SelectedSingleCheckSection.ReinfSection.TendonDuctLayers, null,!lcsEditable);
                        content = this.tendonsVM;
                    }
                }

                // For two-way slab sections, this block replaces whatever content the block above
                // chose. The shape tag builds a new TwoWaySlabReinfSectionVMData on every call,
                // and that object is not cached.
                if(this.SelectedSingleCheckSection.ReinfSection != null && this.SelectedSingleCheckSection.ReinfSection.TwoWaySlabSection())
                { 
                    if (typeTagObject.Equals("CssShape") || typeTagObject == null && this.ControlerState == ConcServicePresentStateEnum.CssShape)
                    {
                        TwoWaySlabReinfSectionVMData csData = new TwoWaySlabReinfSectionVMData(viewModelOperations);
                        csData.Initialize(this.SelectedSingleCheckSection.ReinfSection as GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection2D, this.SelectedSingleCheckSection.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>(), this.Project.ProjectDataConcrete, this.Project.ContainerStorage, this.GetMatMprlToProjectControl(), this.IsStandAloneRCS);
                        content = csData; 
                    }
                    else if (typeTagObject.Equals("CssReinforcement") || typeTagObject.Equals("CssLoopedBar") || typeTagObject == null && this.ControlerState == ConcServicePresentStateEnum.CssReinforcement)
                    {
                        // Example: a section with 0 long-reinforcement groups and 2 looped bars
                        // gets the looped-bar collection. With 0 groups and 0 looped bars, it
                        // falls back to the long-layer collection.
                        if(this.SelectedSingleCheckSection.ReinfSection.LongReinf.Groups.Count < 1 && this.SelectedSingleCheckSection.ReinfSection.ShearReinf.LoopedBars.Count > 0)
                        {
                            if (this.loopedBarLayerVM == null)
                                this.loopedBarLayerVM = new LoopedBarLayersVMCollection(this.GetMatMprlToProjectControl());
                            // The earlier content is passed through as, so this argument is null
                            // unless that object implements IShearLoopedBars.
                            this.loopedBarLayerVM.Initialize(this.SelectedSingleCheckSection.ReinfSection.ShearReinf.LoopedBars, content as GALVENO.Services.Concrete.ReinforcedSection.IShearLoopedBars, null);
                            content = this.loopedBarLayerVM;
                        }
                        else
                        {
                            if (this.longLayersVM == null)
                                this.longLayersVM = new CssLongReinfLayersVMCollection(this.Project.RcsModeler, this.GetMatMprlToProjectControl());
                            this.longLayersVM.Initialize(this.SelectedSingleCheckSection.ReinfSection, this.Project.ConcreteSetup, null, null, this.SelectedSingleCheckSection.CheckMember, this.SelectedSingleCheckSectionLcsRotation());
                            this.longLayersVM.DefaultBentUpDistance = GetDefaultBentUpDistance();
                            content = this.longLayersVM;
                        }
                    }
                }

                if (res.DataContext != null && content != null && res.DataContext.Equals(content))
                    res.DataContext = null;
                // Resetting to null first makes the next assignment a real change even when
                // content is the same instance as before, so the view's bindings are read again.
                // When no branch matched, the view ends up with a null DataContext.
                res.DataContext = null;
                res.DataContext = content;
                // Activating makes this view the active one in DataRegion after its content was
                // swapped.
                RegionManager.Regions["DataRegion"].Activate(res);
            }
        }

        /// <summary>
        /// The section argument is not used, so every section gets the same shared factory.
        /// </summary>
        public GALVENO.Services.Concrete.SectionModel.IReinforcedSectModelFactory GetModelFactory(ISingleCheckSection section)
        {
            return this.modelFactory;
        }

        /// <summary>
        /// Replaces the current project with a new default one. An existing project is first
        /// offered for saving: Yes saves and continues, No continues without saving, and Cancel
        /// stops.
        /// </summary>
        void NewProject(object obj)
        {
            if (Project != null)
            {
                // Cancel is the starting value and is also passed as the message box's default
                // result.
                MessageBoxResult res = MessageBoxResult.Cancel;
                if (string.IsNullOrEmpty(project.ProjectFileName))
                {
                    res = MessageBox.Show(Properties.Resources.SaveNoNameProjectQuestion,
                                          Properties.Resources.OpenFileDialogTitle,
                                          MessageBoxButton.YesNoCancel, MessageBoxImage.Question, res);
                }
                else
                {
                    // A space is prefixed to the file name before it is formatted into the
                    // question text.
                    res = MessageBox.Show(string.Format(Properties.Resources.SaveProjectQuestion, " " + project.ProjectFileName),
                                          Properties.Resources.OpenFileDialogTitle,
                                          MessageBoxButton.YesNoCancel, MessageBoxImage.Question, res);
                }

                // SaveProject may open SaveProjectAs. Cancelling that dialog returns false, which
                // stops the new project here.
                if (res == MessageBoxResult.Yes)
                {
                    if (!SaveProject())
                    {
                        return;
                    }
                }
                if (res == MessageBoxResult.Cancel)
                {
                    return;
                }
                // The autosave backup is deleted and the old project closed only after Yes with a
                // successful save, or after No.
                this.DeleteAutoSafeBackupFile();
                Project.Close();
            }


            // The factory result is cast with as, so Project receives the created model only when
            // it is a SingleCheckProject.
            SingleCheckProject newproject = container.Resolve<CI.DataModel.IModelFactory>().CreateNewModel(DefaultDataNewProject) as SingleCheckProject;
            Project = newproject;
            // This writes the field directly instead of going through the ControlerState property.
            controlerState = ConcServicePresentStateEnum.CssShape;

            // Every listener of ResetControlEvent receives this navigator setting.
            NavigatorSetting setting = new NavigatorSetting(0, 0, 0);
            eventAggregator.GetEvent<ResetControlEvent>().Publish(setting);
        }


        /// <summary>
        /// Rebinds the whole UI to a newly loaded project. It detaches the old views, refreshes the
        /// containers, selects the first section, refreshes results and commands, and applies the
        /// display settings stored in the shared data.
        /// </summary>
        void RefreshAfterNewProject(SingleCheckProject newProject)
        {

            IRegion mainRg = regionManager.Regions["MainRegion"];
            UserControl verControl = mainRg.GetView("ProjectSettingPresenter") as UserControl;
            // The settings view loses its DataContext, so it stops showing the previous project's
            // data.
            if (verControl != null)
                verControl.DataContext = null;

            // Only the first active view of MainRegion is cleared and deactivated.
            FrameworkElement fe = mainRg.ActiveViews.FirstOrDefault() as FrameworkElement;
            if (fe != null)
            {
                fe.DataContext = null;
                mainRg.Deactivate(fe);
            }
            controlerState = ConcServicePresentStateEnum.Sections;
            // The section, member and reinforced-section containers are refreshed before any
            // section is selected.
            newProject.ContainerStorage.GetContainer<IReinforcedSection>().Refresh(false);
            newProject.ContainerStorage.GetContainer<ISingleCheckSection>().Refresh(false);
            newProject.ContainerStorage.GetContainer<ICheckMember>().Refresh(false);

            // Precondition: the project has at least one section. MoveNext is called once, and the
            // first section enumerated is selected.
            var enumerator = newProject.Sections.GetEnumerator();
            enumerator.MoveNext();
            // Section bindings are set before the selection, which then fills them with the
            // selected section.
            this.SetSectionBinding();
            this.SectionsViewModel.SelectSection((enumerator.Current as ISingleCheckSection).Id);
            (MainView as IModelControl).ContainerStorage = newProject.ContainerStorage;

            // LastCheckMember and LastReinforcedSection are taken from the section that was just
            // selected.
            LastCheckMember = SelectedSingleCheckSection.CheckMember;
            LastReinforcedSection = SelectedSingleCheckSection.ReinfSection;

            this.SectionsViewModel.RefreshResults(newProject.Sections);
            viewModelOperations.InitializeCalculators();
            this.DeleteAllSelection();

            this.OnPropertyChanged("Project");
            this.OnPropertyChanged("SelectedSingleCheckSection");

            // The reset event is published after the selection and results are in place.
            NavigatorSetting setting = new NavigatorSetting(1, 0, 0);
            eventAggregator.GetEvent<ResetControlEvent>().Publish(setting);

            // First() requires PropertyRegion to hold at least one view, and it throws when the
            // region is empty.
            Control propCont = RegionManager.Regions["PropertyRegion"].Views.First() as Control;
            if (propCont != null)
                propCont.DataContext = null;
        
            // Raising CanExecuteChanged makes buttons bound to the command query it again for the
            // new project.
            this.NavigateCommand.RaiseCanExecuteChanged();

            // The calculation command is re-queried only when the selected section is a two-way
            // slab section.
            if(this.SelectedSingleCheckSection != null && this.SelectedSingleCheckSection.ReinfSection != null && this.SelectedSingleCheckSection.ReinfSection.TwoWaySlabSection())
                this.CalculationCommand.RaiseCanExecuteChanged();
           
            UpdateNavigatorVisibility();
            CheckSectionsForSmallBussines(this.Project.Sections);
            
            // Autosaving is turned off after the refresh.
            this.DisableAutosaving();

            object val;
            // The value stored under key 1030 of the shared data is read. When it is present and
            // greater than zero, both document viewers get SetStudentVersion and the result scene
            // gets the StudentVersion watermark.
            CI.Common.DE.Instance.Data.TryGetValue(1030, out val);
            // The value is unboxed as uint, so it must be stored as a boxed uint for this check to
            // work.
            if (val != null && (uint)val > 0u)
            {
                object crackDocPreview = RegionManager.Regions["MainRegion"].GetView("DocumentView");
                // The is test skips the call when the view is missing or of another type.
                if (crackDocPreview is CheckDocumentViewer)
                {
                    ((CheckDocumentViewer)crackDocPreview).SetStudentVersion();
                }
                crackDocPreview = RegionManager.Regions["DataRegion"].GetView("ResultDocPreview");
                if (crackDocPreview is CheckDocumentViewer)
                {
                    ((CheckDocumentViewer)crackDocPreview).SetStudentVersion();
                }

                // The watermark is set only when the result view exists and already has a
                // presenter scene.
                var rcView = RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
                if (rcView != null && rcView.PresenterScene != null)
                {
                    rcView.PresenterScene.WaterMark = Properties.Resources.StudentVersion;
                }

            }

            // The name string must keep the exact spelling "DesingReinfInTemplate" used by the
            // property and its bindings.
            OnPropertyChanged("DesingReinfInTemplate");
            UpdataCodeSetting();

        }
        #endregion
    }


    #endregion

}
