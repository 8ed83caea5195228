/*
 * Handles the ribbon commands and autosave behaviour of the single-check view model: reinforcement
 * templates, cut deletion, cross-section XML import, help and exit, and the state of the rebuild
 * ribbon group. The template command dispatches on its parameter text. Saving clones the selected
 * section and writes three temporary files: the section XML, a PNG thumbnail and a manifest that
 * points to both. That manifest goes to the template manager. Loading copies a chosen template's
 * reinforcement into the selected section and marks results dirty. Autosave relies on the shared
 * autoSaveTimer and the persisted AutoSaveSetting: the Enable and Disable methods start or stop
 * the timer, and each tick writes a backup file beside the project.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.IO;
using System.Xml.Linq;
using System.Xml;
using System.Collections;
using System.Linq;
using SyneLin.Templates;
using Microsoft.Win32;
using SyneLin.TemplateFileManager.Service;
using SyneLin.TemplateFileManager.Service.DataContract;
using System.Xml.Serialization;
using SyneLin.TemplateFileManagerUI;
using System.Collections.Generic;
using System.Windows.Media;
using CI.Common;
using GALVENO.ConcCalculations;
using GALVENO.ConcServicePresentation;
using Window = System.Windows.Window;
using GALVENO.ConcreteResults;
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Concrete.ReinforcementTendonCover;
using GALVENO.Concrete.ServicePoint.Results;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.DesignMemberZoneEditor;
using CI.Geometry2D;
using CI.MathSolver;
using CI.SceneDrw2D;
using GALVENO.ServiceTypes;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.Joint;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.LibrariesConcrete.CrossSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.UI.Concrete.TreeModelViewModel;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Nonconformities;
using PrideZa.BimApiLink;
using PrideZa.Plugin;
using Prism.Commands;
using Prism.Modularity;
using Prism.Regions;
using Unity;
using Unity.Resolution;
using GALVENO.UI.Concrete.ReinforcedSection;
using SyneLin.TemplateFileManagerUI.TemplateOperations;
using CI.ControlLibraryWpf;
using GALVENO.CrossSection.Cut;
using GALVENO.MainApplicationProject;
using GALVENO.Material;
using GALVENO.ReinfSectPresenter;
using GALVENO.ReinformentMprlXtpImp;
using CI.SceneDrw2D.DrwPrimitive;
using GALVENO.Services.Concrete.MprlImpXtp;
using GALVENO.Services.Concrete.ReinforcementTendonCover;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Results.CrossSection;
using GALVENO.Services.Concrete.Tolerance;
using GALVENO.StructModel.DataServices.DraftGeneratorDataProvider;
using GALVENO.StructModel.Structure.CrossSection;
using GALVENO.UI.Common.ctrlIndexFile;
using GALVENO.UI.Concrete.General;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.Attributes;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.ManualMember;
using GALVENO.UI.Concrete.TreeModelViewModel.Selection;
using GALVENO.UI.Concrete.TreeModelViewModel.Tree;
using GALVENO.UI.DialogBoxes;
using GALVENO.UI.Services.Concrete.MprlImpXtp;
using GALVENO.UI.Services.Concrete.ReinforcementTendonCover;
using GALVENO.UI.Services.Constants;
using GALVENO.UI.Services.ErrorMessages;
using GALVENO.UI.Services.Service.ServicePoint;
using Fluent;
using SyneLin.TemplateFileManager.Model;
using SyneLin.TemplateFileManagerUI.UI;
using SyneLin.WsBasicTypes.TemplateOperations;
using Prism;

namespace GALVENO.UI.Concrete.ServicePoint
{
	public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
	{
        /// <summary>
        /// template manager button command
        /// </summary>
        /// <param name="obj"></param>
        private void ReinfTemplate(Object obj)
        {
            // A null parameter does nothing; the text values "Save", "Load" and "Templates" pick
            // the branch, and any other text also falls through with no effect.
            if (obj == null) return;

            if (obj.ToString() == "Save")
            {                
                // The temporary files share one base name built from the section name and the
                // first 8 characters of a new Guid, e.g. "ReinforcedSection_S1_3f2a9c1b". With no
                // section name it becomes "ReinforcedSection__3f2a9c1b". The ".xml", ".png" and
                // ".manifest" files differ only by extension.
                string tmpDir = GetTmpDir();
                string tmpName = string.Format("ReinforcedSection_{0}_{1}", SelectedSingleCheckSection?.ReinfSection?.Name, Guid.NewGuid().ToString().Substring(0, 8));                
                string outputXmlPath = Path.Combine(tmpDir, string.Format("{0}.xml", tmpName));

                // A clone is serialized, so clearing its tendons below leaves the section being
                // edited unchanged; with no selected section or reinforcement nothing is saved.
                var reinf = SelectedSingleCheckSection?.ReinfSection != null ? SelectedSingleCheckSection.ReinfSection.CreateCloneReinfSection(Project.ConcreteSetup, null) : null;

                if (reinf != null)
                {
                    // A proxy is unwrapped so that the concrete ReinfSection object is the one put
                    // into the container and serialized with the ReinfSection XmlSerializer.
                    reinf = reinf is ReinfSectionProxy ? (reinf as ReinfSectionProxy).RealSubject : reinf;
                    //remove tendons from section before save
                    if (reinf.TendonLayers != null)
                        reinf.TendonLayers.Clear();
                    // Tendon and duct layers are cleared, so a saved template carries only
                    // reinforcement; null layer lists are skipped.
                    if (reinf.TendonDuctLayers != null)
                        reinf.TendonDuctLayers.Clear();

                    // The serializer writes containers, so the single clone is wrapped in a
                    // one-element container keyed by its own Id.
                    var container = new Container<IReinforcedSection>();
                    container.AddWithId(reinf, reinf.Id);

                    using (var stream = new FileStream(outputXmlPath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        var XmlSetting = new XmlWriterSettings()
                        {
                            Indent = true,
                            Encoding = Encoding.Unicode,
                            OmitXmlDeclaration = false,
                            NewLineOnAttributes = false
                        };

                        using (var writer = XmlWriter.Create(stream, XmlSetting))
                        {

                            var serializer = new XmlSerializer(typeof(ReinfSection));
                            XElement xChild = container.WriteXElement<ReinfSection>(serializer, null);

                            // The serialized container is nested inside a "ReinforcementTemplate"
                            // root element named through Project.GetXmlName, and written as
                            // indented UTF-16 XML.
                            var xElement = new XElement(Project.GetXmlName("ReinforcementTemplate"), xChild);
                            xElement.WriteTo(writer);
                            writer.Close();
                            stream.Dispose();
                        }
                    }

                    // A fresh scene is filled by the section presenter with the current LCS
                    // rotation and then rendered to a 300 by 300 PNG thumbnail.
                    Scene2D scene = new Scene2D();

                    var drawSetup = new ReinfSectDrawingSetup(false, null) { LcsRotation = SelectedSingleCheckSectionLcsRotation() };
                    ReinfSectionPresenter.Present(reinf, null, scene,
                        Project.ResultPresentationSetting, String.Empty, reinfSetionVMProvider.CreateViewModel,
                        drawSetup, "", false);
                    string thumbnailFileName = Path.Combine(tmpDir, string.Format("{0}.png", tmpName));
                    // The boolean result is not checked, so the manifest still names the thumbnail
                    // path when rendering fails.
                    CreateThumbnailFile(scene, thumbnailFileName, 300, 300);
                    TemplateFileManifest manifest = new TemplateFileManifest
                    {
                        Description = Properties.Resources.ReinfSection,
                        Name = SelectedSingleCheckSection.ReinfSection.Name,
                        TemplateFileName = outputXmlPath,
                        ThumbnailFileName = thumbnailFileName
                    };

                    // Two "KeyWord" tags are stored: the fixed "ReinfTemplate" marker and the
                    // section's shape type. The Load branch and the Templates filter search by
                    // these.
                    manifest.TaggedAttributes.Add(new TaggedAttribute() {Tag = "KeyWord", Value = "ReinfTemplate"});
                    
                    manifest.TaggedAttributes.Add(new TaggedAttribute(){ Tag = "KeyWord", Value = reinf.ShapeType.ToString() });

                    XmlSerializer ser = new XmlSerializer(typeof(TemplateFileManifest));

                    string localTMFileName = Path.Combine(tmpDir, string.Format("{0}.manifest", tmpName));
                    TextWriter writer1 = new StreamWriter(localTMFileName, false, Encoding.Unicode);

                    ser.Serialize(writer1, manifest);
                    writer1.Close();                    

                    TemplateFileManagerUI manager = new TemplateFileManagerUI();
                    // The manager returns the tree item chosen for the new file, and it is kept in
                    // selectedTMTreeItemID so the next save starts from the same place.
                    selectedTMTreeItemID = manager.AddTemplateFile(mainView, localTMFileName, selectedTMTreeItemID);                    
                }
            }
            else if (obj.ToString() == "Load")
            {
                // The request asks, with e_anyOf, for the "ReinfTemplate" keyword and for the
                // current section's shape type. This needs a selected section with a reinforced
                // section.
                TemplateFileManagerUI tm = new TemplateFileManagerUI();
                var req = new TemplateRequest();
                req.AddKeyword(TemplateRequestOperator.e_anyOf, "ReinfTemplate");                
                req.AddKeyword(TemplateRequestOperator.e_anyOf, SelectedSingleCheckSection.ReinfSection.ShapeType.ToString());
                var selectedTM = tm.SelectTemplate(mainView, req);
                if (selectedTM != null)
                {
                    // The template file name is relative and is resolved against the template
                    // manager's root directory.
                    XElement xTemplateElement = XElement.Load(Path.Combine(TemplateFilesManager.Instance.GetRootDirectory(), selectedTM.FileName));

                    if (xTemplateElement != null)
                    {
                        var reinfTemplateContainer = new Container<IReinforcedSection>();

                        reinfTemplateContainer.ReadXElement<ReinfSection>(xTemplateElement, null, null);
                        // Only the first section read from the template is used; an empty
                        // container ends the load silently.
                        if (reinfTemplateContainer.Any())
                        {
                            var selectedTMReinf = reinfTemplateContainer.FirstOrDefault();
                            if (selectedTMReinf != null)
                            {
                                //check if there is any bent up bar in template
                                if (CheckBentUpBarInTemplate(selectedTMReinf))
                                {
                                    // Shape and coordinate differences only raise a warning. A
                                    // shape difference is reported in place of a coordinate
                                    // difference, and the copy goes ahead in both cases.
                                    SelectedSingleCheckSection.ReinfSection.CheckReinfSectionFromTemplate(selectedTMReinf, out bool bDiffShape, out bool bYZ_Coord);
                                    if (bDiffShape)
                                    {
                                        MessageBox.Show(
                                                Properties.Resources.ReinfTemplateDiffShape,
                                                Properties.Resources.ReinforcementTemplate,
                                                MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    }
                                    else if (bYZ_Coord)
                                    {
                                        MessageBox.Show(
                                            Properties.Resources.ReinfTemplateReinfYZ,
                                            Properties.Resources.ReinforcementTemplate,
                                            MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    }

                                    var reinfSectionData = selectedTMReinf.GetAttribute<IReinfSectionData>();
                                    // Project materials are offered for matching only when the
                                    // template carries section data that passes CheckCodeData.
                                    // Otherwise null lists are passed and only the default
                                    // reinforcement material is supplied.
                                    bool bCodeData = reinfSectionData != null && viewModelOperations.CheckCodeData(reinfSectionData);
                                    IEnumerable<IMatConcrete> concretelist = bCodeData ? Project.ContainerStorage.GetContainer<IMaterial>().OfType<IMatConcrete>() : null;
                                    IEnumerable<IMatReinforcement> reinflist = bCodeData ? Project.ContainerStorage.GetContainer<IMatReinforcement>().GetElements().Values : null;
                                    IEnumerable<IMatPrestressSteel> tendonlist = bCodeData ? Project.ContainerStorage.GetContainer<IMatPrestressSteel>().GetElements().Values : null;
                                    IMaterial defMatRein = Project.ProjectOperations.GetDefaultMatReinforcement();
                                    selectedTMReinf.DeserializeReinforcedSection(concretelist, reinflist, tendonlist, defMatRein);
                                    var issue = new NonConformityInSection();
                                    // Problems found while copying are gathered into a new
                                    // NonConformityInSection instance that is not read afterwards
                                    // here.
                                    SelectedSingleCheckSection.ReinfSection.CopyReinforcement(Project.ConcreteSetup, issue, selectedTMReinf);                                                                        
                                    // The copied reinforcement invalidates earlier results, so
                                    // they are deleted and the project is flagged for rebuild
                                    // before the views refresh.
                                    SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();// dirty results
                                    SetRebuildProject(true, true);
                                    this.NotifyVisibilityChanged();
                                    UpdateView();
                                }
                                else
                                {
                                    MessageBox.Show(
                                        Properties.Resources.NotTemplatesBecauseOfBent,
                                        Properties.Resources.ReinforcementTemplate,
                                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
            else if (obj.ToString() == "Templates")
            {
                TemplateFileManagerUI tm = new TemplateFileManagerUI();
                // The manager opens with two filters: one that matches the "ReinfTemplate" keyword
                // and one with an empty request under the all-templates caption.
                List<Tuple<string, ITemplateRequest>> filter = new List<Tuple<string, ITemplateRequest>>()
                {
                    new Tuple<string, ITemplateRequest>(Properties.Resources.ReinforcementTemplate,
                        new SimpleStringRequest("ReinfTemplate")),
                    new Tuple<string, ITemplateRequest>(Properties.Resources.AllTemplates,
                        new SimpleStringRequest(string.Empty))
                };
                tm.OpenTemplateFileManager(mainView, filter);
            }
        }

        /// <summary>
        /// Always enabled; the handler checks its own preconditions.
        /// </summary>
        private bool CanReinfTemplate(Object arg)
        {
	        return true;
        }

        /// <summary>
        /// Returns true when the template may be applied. That covers a null section, no
        /// longitudinal reinforcement, no groups, or groups without any bent-up bar. A section that
        /// has bent-up bars needs SelectedSingleCheckSection and its member data.
        /// </summary>
        private bool CheckBentUpBarInTemplate(IReinforcedSection reinfSection)
        {
            if (reinfSection != null && reinfSection.LongReinf != null && reinfSection.LongReinf.Groups.Count > 0)
            {
                bool bBent = false;
                foreach (var group in reinfSection.LongReinf.Groups)
                {
                    // Once a group with a bent-up bar is found the flag stays true; later groups
                    // are still iterated but not inspected.
                    bBent = bBent == false ? group.Bars.Any(b => b.BentUpBar) : true;
                }

                if (bBent)
                {
                    // Bent-up bars are accepted only on beams. With a modeler present the
                    // eBeam_ShearLoopedBars functionality is also required; with no modeler, beams
                    // accept them. Every other member type refuses them.
                    if (SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>().MemberType == MemberType.Beam)
                    {
                        if (Project.RcsModeler != null)
                            return Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.eBeam_ShearLoopedBars);
                        return true;
                      
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// creates small snapshot of given scene for template manager
        /// </summary>
        /// <param name="scene"></param>
        /// <param name="thumbnailFileName"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private bool CreateThumbnailFile(CI.SceneDrw2D.Scene2D scene, string thumbnailFileName, double width, double height)
        {
            // Returns false on any exception during rendering or file creation, and true once the
            // PNG has been written to thumbnailFileName.
            try
            {
                MemoryStream byteArray = new MemoryStream();
                PngFromScene2D.Go(scene, null, WpfPresenterScene2D.StatusCoordShape.eNone, width, height, byteArray);
                // The PNG is written into the memory stream first, so its position must be rewound
                // to 0 or CopyTo would copy nothing to the file.
                byteArray.Position = 0;

                using (var file = File.Create(thumbnailFileName))
                {
                    byteArray.CopyTo(file);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private void Help(object obj)
        {
            DiginesisHelpProvider.ShowPdfHelp(Properties.Resources.HelpFile);
        }

        private void ExitApplication(object arg)
        {
            // Closing the main view is what ends the application from this command.
            MainView.Close();
        }

        private void ImportXml(object obj)
        {
            CrossSectionXmlLoad();
        }

        private bool CanDeleteCut(object arg)
        {
            // Always enabled; DeleteCut itself requires a selected cut and at least one existing
            // cut.
            return true;
        }

        private void DeleteCut(object obj)
        {
            // Needs a selected section. Nothing happens without a reinforced section, with an
            // empty cut list or with no cut selected.
            if (SelectedSingleCheckSection.ReinfSection != null && SelectedSingleCheckSection.ReinfSection.CrossSection.Cuts.Cuts.Count > 0 && actSelectedCut != null)
            {
                MessageBoxResult result = MessageBoxResult.No;
                // No is passed as the default button, so pressing Enter does not delete.
                result = MessageBox.Show(Properties.Resources.DeleteSelCut, Properties.Resources.DeleteSelCutTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, result);

                if (result == MessageBoxResult.Yes)
                {
                    // The cut is removed by its position in the list, found from the selected cut
                    // object.
                    SelectedSingleCheckSection.ReinfSection.CrossSection.Cuts.DeleteCut(SelectedSingleCheckSection.ReinfSection.CrossSection.Cuts.Cuts.IndexOf(actSelectedCut));
                    // Removing a cut invalidates the section's results before the view is redrawn.
                    SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();// 12009
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Change visibility of TD
        /// </summary>
        private void MakeVisibilityActTab()
        {
            this.NotifyVisibilityChanged();
        }


        /// <summary>
        /// clears selected tags
        /// </summary>
        private void DeleteSelectionTag()
        {            
            // Only the per-item selections are cleared; the selected section point and result tabs
            // stay, unlike DeleteAllSelection.
            actSelectedReinfGroup = null;
            actSelectedReinfBar = null;
            actSelectedStirrup = null;
            actSelectedCut = null;
            actSelectedOpening = null;
            actSelectedJoint = null;
            actSelectedLoopedBarLayer = null;
        }


        /// <summary>
        /// Marks file as recent
        /// </summary>
        /// <param name="fileName"></param>
        private void SetAsRecentFile(string fileName)
        {
            // The recent-files provider is resolved from the container on every call, and
            // RecentFilesList is raised so bound menus re-read the list.
            container.Resolve<IRecentProjectProvider>().SetRecentFile(fileName);
            OnPropertyChanged("RecentFilesList");
        }

        /// <summary>
        /// deletes all selection
        /// </summary>
        private void DeleteAllSelection()
        {
            // Clears the item selections first, then the selected section point, and drops the
            // cached result tab view models.
            DeleteSelectionTag();
            actSelectedReinfSectPoint = null;
            
            allResultTabsVM = null;
        }

		/// <summary>
		/// Provides AutoSaving setting through Settings variable.
		/// Evaluates creation od Settings variable.
		/// </summary>
		private AutoSaveSetting AutoSafeSetting
		{
			// On first access, a missing setting is replaced by a default AutoSaveSetting and
			// saved at once, so callers never see null.
			get
			{
				if (Properties.Settings.Default.AutoSaveSetting == null)
				{
					Properties.Settings.Default.AutoSaveSetting = new AutoSaveSetting();
					Properties.Settings.Default.Save();
				}
				return Properties.Settings.Default.AutoSaveSetting;
			}
		}

		/// <summary>
		/// Sets the autosave timer interval via settings.
		/// </summary>
		private void SetAutosaveTiming()
		{
			// The setting's Interval counts minutes; TimeSpan(0, 5, 0) is 5 minutes. Without a
			// timer nothing changes.
			if (autoSaveTimer != null)
				autoSaveTimer.Interval = new TimeSpan(0, AutoSafeSetting.Interval, 0);
		}

		/// <summary>
		/// On timer new file is created. 
		/// Autosave file available for AutosaverSetting and time interval.
		/// </summary>
		private void EnableAutosaving()
		{
			// The timer is started only when it exists, IsStandAloneRCS is true, it is not already
			// running and the setting is enabled.
			if (autoSaveTimer == null)
				return;

            if (!IsStandAloneRCS)
            {
                return;
            }

			// Reading AutoSafeSetting first creates the setting if missing, so the direct settings
			// read on the next check cannot meet null.
			if (AutoSafeSetting.IsEnabled && autoSaveTimer.IsEnabled)
				return;

			if (!Properties.Settings.Default.AutoSaveSetting.IsEnabled)
				return;

			autoSaveTimer.Start();
		}

		/// <summary>
		/// Stops process with timer for autosaving.
		/// </summary>
		private void DisableAutosaving()
		{
			if (autoSaveTimer != null)
				autoSaveTimer.Stop();
		}

		/// <summary>
		/// Timer process for autosaving.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void OnAutoSaveTimer(object sender, EventArgs e)
		{
			// Ticks during a running calculation are skipped rather than delayed, so the next save
			// waits a full interval.
			if (CurrentCalculationStatus == CalculationStatus.eRunning)
				return;

			string fullName = GetAutoSaveTempFileName();
			// A project that has no path yet has no backup name, so nothing is written.
			if (string.IsNullOrEmpty(fullName))
				return;

			Project.Autosave(fullName);
		}

		/// <summary>
		/// Delete autosaving file back up.
		/// </summary>
		private void DeleteAutoSafeBackupFile()
		{
			// The backup sits at the same derived name the timer writes to. It is removed only if
			// it exists, and a failed delete is swallowed.
			string fullName = GetAutoSaveTempFileName();
			if (!string.IsNullOrEmpty(fullName) && File.Exists(fullName))
			{
				try
				{
					File.Delete(fullName);
				}
				catch (Exception)
				{
					// ignored
				}
			}
		}

		/// <summary>
		/// Get backup file name .
		/// </summary>
		/// <returns></returns>
		private string GetAutoSaveTempFileName()
		{
			// No project or an empty project path yields an empty string, which callers treat as
			// having no backup file.
			if (Project == null || String.IsNullOrEmpty(Project.ProjectPathName))
				return string.Empty;

			// The backup sits next to the project with only the extension changed, e.g.
			// "beam.norriVio" becomes "beam" plus BackupExtension.
			return Path.ChangeExtension(Project.ProjectPathName, AutoSafeSetting.BackupExtension);
		}


		/// <summary>
		/// Disables buttons during calculation
		/// </summary>
		private void DisableItemsDuringCalculation()
		{
            // Tab visibility is refreshed only when no calculation is running.
            if (CurrentCalculationStatus != CalculationStatus.eRunning)
            {
                MakeVisibilityActTab();
            }

			// Disables navigator during calculation
			foreach (UIElement element in RegionManager.Regions["MainRegion"].Views)
			{
				// Each view in the "MainRegion" and "DataRegion" regions is disabled while the
				// status is eRunning and enabled in any other state; null entries are skipped.
				if (element != null)
					element.IsEnabled = CurrentCalculationStatus != CalculationStatus.eRunning;
			}
			foreach (UIElement element in RegionManager.Regions["DataRegion"].Views)
			{
				if (element != null)
					element.IsEnabled = CurrentCalculationStatus != CalculationStatus.eRunning;
			}
		}

        public IReinforcedSection GetReinfSectionToPresentOveral(ISingleCheckSection section)
		{
			// Shell members are shown through a clone at angle 0; every other member type uses the
			// real reinforced section resolved with the concrete setup.
			if (section.CheckMember.GetAttribute<IConcreteMemberData>().MemberType == MemberType.Shell)
				return section.ReinfSection.CloneReinfSectionInAngle(0, true, false);
			else
				return section.GetRealReinfSection(Project.ConcreteSetup);
		}

        private void CrossSectionXmlLoad()
        {
	        OpenFileDialog dlg = new OpenFileDialog
	        {
		        Filter = Properties.Resources.XmlLoaderFilter,
		        Title = Properties.Resources.OpenSENXMLDialogTitle,
		        Multiselect = false
	        };

	        // A cancelled or closed dialog gives false or null, and both return before any import.
	        bool? _dlgResult = dlg.ShowDialog();
            if (!_dlgResult.GetValueOrDefault())
	        {
		        return;
	        }

            var checkContainer = Project.ContainerStorage.GetContainer<ISingleCheckSection>();          

            try
            {
                // The importer returns status text; an empty string means there is nothing to
                // report, and any other text is shown as information.
                string text = SEXmlImporter.ImportSEXml(dlg.FileName, Project);
                if (!text.Equals(string.Empty))
                {
                    MessageBox.Show(text, Properties.Resources.XmlStatus, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (Exception ex)
            {
	            // An import exception is shown with the file name as title, and the containers are
	            // still refreshed below, so partial imports become visible.
	            MessageBox.Show(ex.Message, dlg.FileName, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            
            //refresh container to avoid Concrete member selection (container clearing)
            Project.ContainerStorage.GetContainer<IReinforcedSection>().Refresh(false);
            checkContainer.Refresh(false);

            // The calculation command, navigator and visibility bindings are re-evaluated because
            // the import may have added or changed sections.
            CalculationCommand.RaiseCanExecuteChanged();
            UpdateNavigatorVisibility();
            this.NotifyVisibilityChanged();
        }

        /// <summary>
        /// Actualizes concrete presenter setup
        /// </summary>
        /// <param name="appSetup"></param>
        private void UpdateConcretePresentSetup(AppSettingVM appSetup)
        {
			// Only the fixed text height flag and the dimension text height are copied from the
			// drawing settings; other presenter settings stay unchanged.
			Project.ResultPresentationSetting.CssPresenterSetup.DimensionSetup.FixedTextHeightForDimension = appSetup.DrawingSetting.FixedTextHeightForDimension;
			Project.ResultPresentationSetting.CssPresenterSetup.DimensionSetup.DimensionTextHeight = appSetup.DrawingSetting.HeightTextDimension;
        }

        /// <summary>
        /// function wchic switch between onwed window
        /// </summary>
        /// <param name="wnd"></param>
        /// <param name="owner"></param>
        private void SetOwnedWindow(Window wnd, Window owner)
        {
            // A null window is ignored.
            if (wnd == null)
                return;

            // The owner is attached only while it is active. WPF throws InvalidOperationException
            // for an owner it cannot accept, and that case falls back to no owner.
            if (owner != null && owner.IsActive)
            {
                try
                {
                    wnd.Owner = owner;
                }
                catch (InvalidOperationException)
                {
                    wnd.Owner = null;
                }
            }
            else
            {
                wnd.Owner = null;
            }

            // The start position follows the final owner state, so a refused owner still gives a
            // centred dialog.
            if (wnd.Owner == null)
            {
                // Owner for the dialog window can't be found, consequently it will be shown at built-in CenterScreen position.
                wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }

        private void ShowImportStatus()
        {
            // The modal window lists Project.ImportIssues at 640 by 310. Its owner is the window
            // registered as "MainView", resolved from the container.
            Window wnd = new Window();
	        ImportNonConformityPresenter vw = new ImportNonConformityPresenter()
	        {
		        DataContext = new ImportNonConformityVM(Project.ImportIssues, null)
	        };
	        wnd.Owner = container.Resolve<Window>("MainView");
	        wnd.Title = "Import";
            wnd.Content = vw;
            wnd.Height = 310;
            wnd.Width = 640;
            wnd.ShowDialog();
        }

		/// <summary>
		/// Notifies about changing of the visibility.
		/// </summary>
		internal void NotifyVisibilityChanged()
		{
			// Raised with empty event args; with no subscribers nothing happens.
			if (VisibilityChanged != null)
				VisibilityChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Notifies about calc status changed
		/// </summary>
		private void NotifyCalcStatusChanged()
		{
            if (CalcStatusChanged != null)
            	CalcStatusChanged(this, EventArgs.Empty);
		}

        public bool Protection1D()
        {
            // Without viewModelOperations each of the three protection checks returns true;
            // otherwise it delegates.
            if (viewModelOperations == null)
                return true;
            return viewModelOperations.Protection1D();
        }
        public bool Protection2D()
        {
            if (viewModelOperations == null)
                return true;
            return viewModelOperations.Protection2D();
        }
        public bool ProtectionStage()
        {
            if (viewModelOperations == null)
                return true;
            return viewModelOperations.ProtectionStage();
        }      

        /// <summary>
	  /// Retain if member zone editor visibility is activated.
	  /// </summary>
	  public Visibility VisibilityZones
        {
            get
            {
                // Visible only when a window named "DesignMemberZoneEditor" is registered in the
                // container; assigned values are ignored.
                if (!container.IsRegistered<Window>("DesignMemberZoneEditor"))
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
            set { }
        }

        internal Visibility CheckCodeVisibility(string name)
        {            
            // Unlike the protection checks, this needs viewModelOperations to be set.
            return viewModelOperations.CheckCodeVisibility(name);
        }

        #region Runnable methods

        /// <summary>
        /// Show message that calc is in progress.
        /// </summary>
        public static void ShowCalcInProgressMsg()
		{
			// The title comes from the "TDDetailedCheck" resource string, with the IDEAConcrete
			// resource used when that is null or empty, and it is also inserted into the message
			// text.
			string appTitle = GetResourceString("TDDetailedCheck");
			if (string.IsNullOrEmpty(appTitle))
				appTitle = Properties.Resources.IDEAConcrete;
			
			MessageBox.Show(string.Format(Properties.Resources.CalcRunningMsg, appTitle),
				appTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
		}


        /// <summary>
        /// execue Rebuild function
        /// </summary>
        /// <param name="param"></param>
        private void Rebuild(ConcServicePresentStateEnum? param)
        {
	        // Only eFixProject refreshes the model from the plugin; null and every other state do
	        // nothing.
	        switch (param)
	        {
		        case ConcServicePresentStateEnum.eFixProject:
			        RefreshModelFromPlugin();
			        break;
		        default:
					//nothing to do
			        break;
	        }

        }

        /// <summary>
        /// IsRebuildProjectVisible
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool CanRebuild(ConcServicePresentStateEnum? arg)
        {
	        // Always enabled; the ribbon is governed by the rebuild visibility and enabled
	        // properties below.
	        return true;
        }

        public Visibility CollapseForBLRProject
        {
            get
            {
                // Visible when there is no project or the modeler lacks the connection
                // functionality; a missing modeler counts as lacking it.
                if (Project == null || Project.RcsModeler == null || !Project.RcsModeler.GetFunctionality().Any((c => c == RcsFuncion.eConnection)))
                {
                    return Visibility.Visible;                                      
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility RebuildRibbonGroupVisibility
        {
            get
            {
                // Driven only by the canRebuildProjectGroup field, which is set elsewhere in the
                // class.
                if (canRebuildProjectGroup)
                { 
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }

        }

        public Brush RebuildRibbonButtonBackground
        {
            get
            {
                // When a rebuild is pending, the application brush "RedGradientBackground" is used
                // if it exists, otherwise a built-in gradient; with no pending rebuild the button
                // is transparent.
                if (canRebuildProject)
                {
                    LinearGradientBrush brushBackground;
                    if (Application.Current.Resources.Contains("RedGradientBackground"))
                    {
                        brushBackground = Application.Current.Resources["RedGradientBackground"] as LinearGradientBrush;
                    }
                    else
                    {
                        brushBackground = new LinearGradientBrush(
                    new GradientStopCollection(4)
                    {
                        new GradientStop(Color.FromArgb(255, 253, 179, 179), 0.0),
                        new GradientStop(Color.FromArgb(255, 251, 205, 205), 1.0),
                        new GradientStop(Color.FromArgb(255, 252, 138, 138), 0.5),
                        new GradientStop(Color.FromArgb(255, 251, 136, 136), 0.75)
                    });
                    }
                    return brushBackground;
                }
                return Brushes.Transparent;
            }
        }
        public Brush RebuildRibbonButtonBorder
        {
            get
            {
                // Same rule as the background, using the "RedGradientBorder" resource or a
                // built-in three-stop gradient.
                if (canRebuildProject)
                {
                    LinearGradientBrush brushBorder;
                    if (Application.Current.Resources.Contains("RedGradientBorder"))
                    {
                        brushBorder = Application.Current.Resources["RedGradientBorder"] as LinearGradientBrush;
                    }
                    else
                    {
                        brushBorder = new LinearGradientBrush(
                   new GradientStopCollection(3)
               {
                    new GradientStop(Color.FromArgb(255, 194, 43, 43), 0.0),
                    new GradientStop(Color.FromArgb(255, 194, 71, 71), 1.0),
                    new GradientStop(Color.FromArgb(255, 194, 54, 54), 0.5)

               });
                    }
                    return brushBorder;
                }
                return Brushes.Transparent;
            }
        }

        public bool RebuildRibbonButtonEnabled
        {
            get
            {
                // Mirrors canRebuildProject, like the background and border brushes.
                if (canRebuildProject)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

        }

        public string RebuildRibbonButtonDescription
        {
            get
            {
                // Text appears only when the "RefreshICModelFromPlugin" entry point is registered,
                // a section is selected and its member has concrete member data. Columns get their
                // own description and every other member type gets the beam text.
                if (container.IsRegistered<IServiceEntryPoint>("RefreshICModelFromPlugin") && SelectedSingleCheckSection != null && SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>(out var md))
                {
                    if (md.MemberType != MemberType.Column)
                        return Properties.Resources.RebuildProjectDescriptionBeam;
                    else
                        return Properties.Resources.RebuildProjectDescriptionColumn;
                }
                return string.Empty;               
            }
        }


        public bool IsEnabledToChangeSection
        {
            get
            {
                // Switching sections is blocked while any of the three whole-document states is
                // shown.
                if (ControlerState == ConcServicePresentStateEnum.BriefDocumentAll ||  ControlerState == ConcServicePresentStateEnum.SummaryDocumentAll || ControlerState == ConcServicePresentStateEnum.DetailedDocumentAll)
                {
                    return false;
                }
                return true;
            }
            
        }

        /// <summary>
        /// change visibility in redistribution menu
        /// </summary>
        /// <returns></returns>
        internal bool NecessaryRebuildProject()
        {
	        // Uses the same gate as the rebuild description. Columns always need a rebuild, other
	        // members only when redistribution reduction is available for their member data, and
	        // false is returned when the gate fails.
	        if (container.IsRegistered<IServiceEntryPoint>("RefreshICModelFromPlugin") && SelectedSingleCheckSection != null && SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>(out var md))
	        {
		        if (md.MemberType == MemberType.Column)
		        {
			        return true;
		        }
		        else
		        {
			        return viewModelOperations.IsRedistributionReductionAvailable(md);
                }
	        }
	        return false;
        }
        #endregion //Runnable methods


    }
}
