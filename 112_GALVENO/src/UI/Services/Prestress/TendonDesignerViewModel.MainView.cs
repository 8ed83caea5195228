/*
 * Drives the main data area and ribbon commands of a prestressing tendon designer view model.
 * SwitchMainView maps a navigator command to a delegate kept in actionMainView and runs it through
 * DoActionMainView; other handlers often call DoActionMainView with false to re-run the current
 * action after data changes. The dirtyViews set is shared state for views in the Prism
 * "DataRegion": SetDirtyViews and the settings handlers mark views stale, and GetDataView rebinds
 * a stale view the next time it is fetched. Document previews activate the "DocPreview" view,
 * start an HTML buffer with StartGenerateHtmlDocument, append content and close it with
 * EndGenerateHtmlDocument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Prism.Commands;
using Prism.Regions;
using Unity;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries;
using SyneLin.MPRL;
using GALVENO.UI.StructModel.HtmlProtocol;
using GALVENO.UI.StructModel.Libraries.LibraryUI;
using GALVENO.UI.Common;
using CI.Common;
using GALVENO.UI.Common.Units;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.Services.Prestress;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.Prestress.TendonDesignerProject;
using CI.DataModel;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
    {
        #region Navigation Commands

        /// <summary>
        /// Chooses the view action for a navigator command, stores it in actionMainView and runs
        /// it. lastCommand remembers the previous command so BeamDefinition can tell a fresh entry
        /// from a repeat. Size chooses no new action and reuses the previous one.
        /// </summary>
        private void SwitchMainView(NavigatorCommands? param)
        {
            if (!param.HasValue)
            {
                // A null command only clears lastCommand, so the next BeamDefinition counts as a
                // first entry; no action runs.
                this.lastCommand = param;
                return;
            }
            NavigatorCommands arg = param.Value;

            // deaktivace úkolů
            if (arg != NavigatorCommands.Reinforcement) DeactivateReinforcementTask();
            if (arg != NavigatorCommands.Deflection) DeactivateDeflectionTask();
            if (arg != NavigatorCommands.CheckResults) DeactivateCheckResultsTask();

            // Ribbon visibility follows the requested command before any action is chosen.
            RibbonVisibility(arg);

            // The previous action is kept for the Size command; clearing the field means a command
            // not handled below leaves actionMainView null when DoActionMainView runs.
            var actionTemp = this.actionMainView;
            this.actionMainView = null;
            // Stays null except for EquivalentLoad and LoadBalancing, which pass a single true to
            // their action.
            object[] actionParams = null;


            if (arg == NavigatorCommands.Tendons)
            {
                this.actionMainView = DoTendons;
                // The tendon layout is shown before DoTendons runs.
                ShowTendonsLayout(false);
            }
            else if (arg == NavigatorCommands.BeamDefinition)
            {

                // True when there was no previous command or it differed. Tendons then
                // BeamDefinition gives true; BeamDefinition twice in a row gives false, so the
                // warning appears once per entry.
                bool frist = false;
                if (!lastCommand.HasValue)
                    frist = true;
                else
                    frist = lastCommand.Value != param.Value;
                // The warning needs messaging to be allowed and a current design member whose type
                // is anything but NonPrestressed.
                if (frist && messagingIsAllowed && this.DesignMembers != null && this.DesignMembers.ActualDesignMember != null && this.DesignMembers.ActualDesignMember.MemberType != GALVENO.Services.Prestress.PretensionedMemberType.NonPrestressed)
                {
                    if (DesignMembers.ActualDesignMember.IsValidForPretensionedTendon == false)
                    {
                        // Joins the descriptions of pretensioned nonconformities with ", ":
                        // descriptions "A" and "B" become "A, B".
                        string test = string.Empty;
                        foreach (var item in DesignMembers.ActualDesignMember.Nonconformity.Where(n => n.Typ == TypeDesignMemberNonconformity.Pretensioned))
                        {
                            if (!string.IsNullOrEmpty(test))
                                test += ", ";

                            test += item.Description;

                        }
                        // A modal warning owned by the main window; after it closes, navigation to
                        // the beam view goes on.
                        MessageBox.Show(MainWindow, test, GALVENO.UI.Services.Prestress.Properties.Resources.PretensionedDesignMember, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

                this.actionMainView = DoBeams;
            }
            else if (arg == NavigatorCommands.ConstrStages)
            {
                this.actionMainView = DoConstrStages;
            }
            else if (arg == NavigatorCommands.TendonSummary)
            {
                this.actionMainView = DoTendonSummary;
            }
            else if (arg == NavigatorCommands.TendonResult)
            {
                this.actionMainView = DoTendonLosses;
            }
            else if (arg == NavigatorCommands.EquivalentLoad)
            {
                this.actionMainView = DoEquivalentLoad;
                actionParams = new object[] { true };
            }
            else if (arg == NavigatorCommands.LoadBalancing)
            {
                this.actionMainView = DoLoadBalancing;
                actionParams = new object[] { true };
            }
            else if (arg == NavigatorCommands.StressCalculation)
            {
                this.actionMainView = DoStressCalculation;
            }
            else if (arg == NavigatorCommands.BeamInternalForces)
            {
                this.actionMainView = DoBeamResult;
            }
            else if (arg == NavigatorCommands.Undefined)
            {
                // CanSwitchMainView returns false for Undefined, so a command bound through it
                // never reaches this branch.
                this.actionMainView = DoProjectData;
            }
            else if (arg == NavigatorCommands.BeamConstrStages)
            {
                this.actionMainView = DoBeamConstrStages;
            }
            else if (arg == NavigatorCommands.Reinforcement)
            {
                this.actionMainView = DoReinforcement;
            }
            else if (arg == NavigatorCommands.CheckPosition)
            {
                this.actionMainView = DoCheckPosition;
                // Check positions are shown before DoCheckPosition runs, as for the tendon layout
                // above.
                ShowCheckPositions();
            }
            else if (arg == NavigatorCommands.Deflection)
            {
                this.actionMainView = DoDeflection;
            }
            else if (arg == NavigatorCommands.CheckResults)
            {
                this.actionMainView = DoCheckResults;
            }
            else if (arg == NavigatorCommands.SettingReport)
            {
                this.actionMainView = DoReportSetting;
            }
            else if (arg == NavigatorCommands.StandardReport)
            {
                this.actionMainView = DoReportStandard;
            }
            else if (arg == NavigatorCommands.DetailedReport)
            {
                this.actionMainView = DoReportDetailed;
            }
            else if (arg == NavigatorCommands.Size)
            {
                // Size restores the previous action. The == comparison of delegates matches the
                // same method on the same instance, so the tendon layout or the check positions
                // are shown again only if one of them was the active view.
                actionMainView = actionTemp;

                if (actionMainView == DoTendons)
                {
                    ShowTendonsLayout(false);
                }
                else if (actionMainView == DoCheckPosition)
                {
                    ShowCheckPositions();
                }
            }

            // lastCommand is set before the action runs, so the next call compares against this
            // command.
            this.lastCommand = param;
            DoActionMainView(actionParams);
        }


        /// <summary>
        /// Builds an HTML preview from the given service provider into the DocPreview view. The
        /// provider writes content only when the current design member has members and passes
        /// IsValidDesignMember; otherwise the document is opened and closed with no body.
        /// nameAction is not read here.
        /// </summary>
        private void GenerateEasyDocument(string nameAction, GALVENO.Results.ServiceProviderBase serviceProvider)
        {
            var vis = GetDataView("DocPreview");
            this.regionManager.Regions["DataRegion"].Activate(vis);

            StringBuilder strB = new StringBuilder();
            StartGenerateHtmlDocument(strB, false);

            string imageDir = this.Project.GetOutputHtmlDirectory();
            // The protocol header gets empty author, project name and project number, plus a fixed
            // logo file name; images go to the project's HTML output directory.
            ProtocolModel module = new ProtocolModel(this.Project.ServiceInputParam.StructuralModel, new HeadeFooterViewModel() { Author = "", ProjectName = "", ProjectNumber = "", IdeaLogoFileName = @"CustomerLogo.png" }, imageDir, null);

            if (ActualDesignMember != null && ActualDesignMember.Members.Any() && GALVENO.Prestress.TendonDesignerProject.PrestressedDesignMemberTools.IsValidDesignMember(this.Project.StructuralModel, ActualDesignMember))
            {
                serviceProvider.PrezentPreview(strB, module, null);
            }
            // Runs in every case, so the preview control always receives a closed document.
            EndGenerateHtmlDocument(strB, vis as SyneLin.Controls.Html.HtmlControlIE, imageDir, this.Project.ProjectData);
        }

        #endregion

        #region Create Commands
        /// <summary>
        /// Each check-class edit command is enabled only while its matching current check class is
        /// set; any other command string is always enabled.
        /// </summary>
        bool CanCreate(object arg)
        {
            if (arg.ToString() == "EditCheckClassULS")
                return this.ActualCheckClassULS != null;
            else if (arg.ToString() == "EditCheckClassULSAcc")
                return this.ActualCheckClassULSAcc != null;
            else if (arg.ToString() == "EditCheckClassULSFat")
                return this.ActualCheckClassULSFat != null;
            else if (arg.ToString() == "EditCheckClassSLSFrequent")
                return this.ActualCheckClassSLSFrequent != null;
            else if (arg.ToString() == "EditCheckClassSLSQuasiPermanent")
                return this.ActualCheckClassSLSQuasiPermanent != null;
            else if (arg.ToString() == "EditCheckClassSLSCharacteristics")
                return this.ActualCheckClassSLSCharacteristics != null;
            else
                return true;
        }

        /// <summary>
        /// Dispatches on the command string. Only the ULS results class edit and the stress class
        /// edit redraw the view when their edit returns true; the check-class edits do not redraw.
        /// </summary>
        void Create(object obj)
        {
            if (obj.ToString() == "ManagerResultsClass")
            {
                // The two manager commands differ only in their flags: both false here, both true
                // for ManagerResultsClass2.
                ManagerResultsClass(false, false);
            }
            else if (obj.ToString() == "ManagerResultsClass2")
            {
                ManagerResultsClass(true, true);
            }
            else if (obj.ToString() == "EditResultsClassULS")
            {
                if (EditResultsClass(TypeResultsClass.ULS))
                {
                    this.DoActionMainView(new object[] { false });
                }
            }
            else if (obj.ToString() == "EditCheckClassULS")
            {
                EditResultsClass(TypeResultsClass.ULS_CHECK);
            }
            else if (obj.ToString() == "EditCheckClassULSAcc")
            {
                EditResultsClass(TypeResultsClass.ULS_ACCIDENTAL);
            }
            else if (obj.ToString() == "EditCheckClassULSFat")
            {
                EditResultsClass(TypeResultsClass.ULS_FATIGUE);
            }
            else if (obj.ToString() == "EditCheckClassSLSFrequent")
            {
                EditResultsClass(TypeResultsClass.SLS_FREQUENT);
            }
            else if (obj.ToString() == "EditCheckClassSLSQuasiPermanent")
            {
                EditResultsClass(TypeResultsClass.SLS_QUASI);
            }
            else if (obj.ToString() == "EditCheckClassSLSCharacteristics")
            {
                EditResultsClass(TypeResultsClass.SLS_CHARACTERISTIC);
            }
            else if (obj.ToString() == "CheckStressClass")
            {
                // Takes the stress results class from the service input and opens it for editing.
                // When the edit is accepted, stored member-stress check results of every design
                // member are removed, the stress command is re-evaluated and the view is redrawn.
                var actRC = SyneLin.Services.Concrete.ServiceOne.MemberStress.GetResultClassForStressCalculation(this.Project.ServiceInputParam);
                if (resultClassProvider.EditStressResultsClass(actRC, true))
                {
                    foreach (var member in DesignMembers.Select(it => it.DesignMember))
                    {
                        var check = this.Project.CheckResultStorage.QueryWithElement(member).OfType<GALVENO.Services.CheckResults.ICheckResult1DKey>();

                        // Only results whose CheckType equals the member-stress GUID are removed.
                        // ToList takes a snapshot so Remove does not run over a lazy query of the
                        // same storage.
                        this.Project.CheckResultStorage.Remove(check.Where(it => it.CheckType == GALVENO.ConcServicePresentation.Presenters.LinearElasticMemberStress.MemberStressGUID).ToList());
                    }
                    this.StressCommand.RaiseCanExecuteChanged();
                    this.DoActionMainView(new object[] { false });
                }
            }
        }
        #endregion

        #region SwitchMainView Commands
        /// <summary>
        /// No view can be opened while the calculation status is DoingWork, and Undefined never
        /// can. Six views depend on rcsProtectionCheck and LoadBalancing on IsEnableLoadBalancing.
        /// A null arg matches none of these comparisons and returns true.
        /// </summary>
        bool CanSwitchMainView(NavigatorCommands? arg)
        {
            if (this.CurrentCalculationStatus == ServiceTypes.CalculationControl.CalculationStatus.DoingWork)
                return false;
            else if (arg == NavigatorCommands.Undefined)
                return false;

            else if (arg == NavigatorCommands.ConstrStages)
            {
                return this.rcsProtectionCheck;
            }
            else if (arg == NavigatorCommands.BeamConstrStages)
            {
                return this.rcsProtectionCheck;
            }
            else if (arg == NavigatorCommands.CheckPosition)
            {
                return this.rcsProtectionCheck;
            }
            else if (arg == NavigatorCommands.Reinforcement)
            {
                return this.rcsProtectionCheck;
            }
            else if (arg == NavigatorCommands.Deflection)
            {
                return this.rcsProtectionCheck;
            }
            else if (arg == NavigatorCommands.CheckResults)
            {
                return this.rcsProtectionCheck;
            }
            else if (arg == NavigatorCommands.LoadBalancing)
            {
                return IsEnableLoadBalancing();
            }
            else
                return true;
        }

        /// <summary>
        /// True only when a current design member exists and its type is not Undefined;
        /// NonPrestressed members still allow load balancing.
        /// </summary>
        private bool IsEnableLoadBalancing()
        {
            if (this.DesignMembers != null && this.DesignMembers.ActualDesignMember != null && this.DesignMembers.ActualDesignMember.MemberType != GALVENO.Services.Prestress.PretensionedMemberType.Undefined)
                return true;

            return false;
        }
        #endregion

        #region OpenDialog Commands
        void OpenDialog(object obj)
        {
            // Compared with Equals against string literals; any other parameter does nothing.
            if (obj.Equals("ImportStatus"))
            {
                ShowImportStatus();
            }
            else if (obj.Equals("ImportCheckStatus"))
            {
                ShowImportCheckStatus();
            }
        }

        bool CanOpenDialog(object arg)
        {
            return true;
        }

        /// <summary>
        /// Shows the project's import issues in a modal 640 by 310 window, but only when the view
        /// model lists at least one nonconformity after the ignore list is passed in.
        /// </summary>
        void ShowImportStatus()
        {
            var windows = new System.Windows.Window();
            var imPre = new GALVENO.UI.Services.Nonconformities.ImportNonConformityPresenter();
            var ignoreIList = GetIgnoreListIP();
            var viewModelImportNonConformity = new GALVENO.UI.Services.Nonconformities.ImportNonConformityVM(this.Project.ImportIssues, ignoreIList);
            if (viewModelImportNonConformity.Nonconformities.Any())
            {
                imPre.DataContext = viewModelImportNonConformity;
                windows.Owner = this.MainWindow;
                windows.Title = GALVENO.UI.Services.Prestress.Properties.Resources.Import;
                windows.Content = imPre;
                windows.Height = 310;
                windows.Width = 640;
                windows.ShowDialog();
            }
        }

        /// <summary>
        /// Builds a new one-entry list on each call; both import dialogs pass it to
        /// ImportNonConformityVM as their ignore list.
        /// </summary>
        private IList<Guid> GetIgnoreListIP()
        {
            var ignore = new List<Guid>();
            Guid chekL = new Guid("9250AEC0-6F75-45C1-AA65-1C1F9908BE65");
            ignore.Add(chekL);
            return ignore;
        }

        void ShowImportCheckStatus()
        {
            var windows = new System.Windows.Window();
            var imPre = new GALVENO.UI.Services.Nonconformities.ImportNonConformityPresenter();
            // Unlike ShowImportStatus, this dialog opens even when the current member has no
            // import issues.
            var ignoreIList = GetIgnoreListIP();
            // Needs a current design member; without one the dialog is not shown.
            if (this.DesignMembers == null || this.DesignMembers.ActualDesignMember == null)
                return;
            imPre.DataContext = new GALVENO.UI.Services.Nonconformities.ImportNonConformityVM(this.DesignMembers.ActualDesignMember.ImportIssues, ignoreIList);
            windows.Owner = this.MainWindow;
            windows.Title = GALVENO.UI.Services.Prestress.Properties.Resources.ImportCheck;
            windows.Content = imPre;
            windows.Height = 310;
            windows.Width = 640;
            windows.ShowDialog();
        }

        #endregion

        #region helper method

        /// <summary>
        /// Returns the named view of DataRegion, or null when the region is not registered. A view
        /// marked dirty is unmarked and, if it is a UserControl, rebound under a wait cursor; the
        /// cursor override in place before is restored afterwards.
        /// </summary>
        object GetDataView(string name)
        {
            if (!this.regionManager.Regions.ContainsRegionWithName("DataRegion"))
                return null;

            var view = this.regionManager.Regions["DataRegion"].GetView(name);

            if (dirtyViews.Contains(view))
            {
                var actualCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;

                dirtyViews.Remove(view);
                if (view is UserControl)
                {
                    var uc = view as UserControl;
                    var dc = uc.DataContext;
                    // Setting the DataContext to null and then back is what makes WPF re-evaluate
                    // the bindings; assigning the same object alone raises no change.
                    uc.DataContext = null;
                    uc.DataContext = dc;
                }

                Mouse.OverrideCursor = actualCursor;

            }
            return view;
        }

        /// <summary>
        /// Marks every DataRegion view dirty so GetDataView rebinds it on the next fetch. With
        /// exceptActual true, the active views stay unmarked.
        /// </summary>
        internal void SetDirtyViews(bool exceptActual)
        {
            this.dirtyViews.Clear();
            foreach (var item in this.regionManager.Regions["DataRegion"].Views)
            {
                this.dirtyViews.Add(item);
            }

            if (exceptActual)
            {
                foreach (var item in this.regionManager.Regions["DataRegion"].ActiveViews)
                {
                    this.dirtyViews.Remove(item);
                }
            }
        }

        /// <summary>
        /// Dispatches on the setting string. ConcreteSetup and ProjectData are tested by separate
        /// ifs after the main chain, but the strings all differ, so at most one branch runs per
        /// call.
        /// </summary>
        void Setting(object obj)
        {
            string s = obj.ToString();
            if (s.Equals("Application"))
            {
                ShowAppSetting();
            }
            else if (s.Equals("Unit"))
            {
                // The units dialog is modal, sized to its content and centred on the main window.
                Window win = new Window()
                {
                    Owner = this.MainWindow
                };
                var unitsDlgContent = new UnitsDlgControl()
                {
                    Margin = new Thickness(5)
                };
                win.Content = unitsDlgContent;
                win.Title = unitsDlgContent.Tag as string;
                win.SizeToContent = SizeToContent.WidthAndHeight;
                win.WindowStyle = WindowStyle.ToolWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();
                win.DataContext = null;

                // Nothing is refreshed when the dialog reports no unit change.
                if (!unitsDlgContent.UnitsHaveBeenChanged)
                {
                    return;
                }

                var actualCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;

                // The current action is redrawn first. Then every data view is marked dirty, and
                // the active ones are unmarked and rebound right away, so inactive views rebind
                // only when GetDataView next fetches them.
                DoActionMainView(new object[] { false });
                this.dirtyViews.Clear();

                foreach (var item in this.regionManager.Regions["DataRegion"].Views)
                {
                    this.dirtyViews.Add(item);
                }

                foreach (var item in this.regionManager.Regions["DataRegion"].ActiveViews)
                {
                    this.dirtyViews.Remove(item);

                    if (item is UserControl)
                    {
                        var uc = item as UserControl;
                        var dc = uc.DataContext;
                        uc.DataContext = null;
                        uc.DataContext = dc;
                    }

                }
                // InfoRegion views and the Bar are rebound at once, since they are not covered by
                // dirtyViews.
                foreach (var item in this.regionManager.Regions["InfoRegion"].Views)
                {
                    if (item is UserControl)
                    {
                        var uc = item as UserControl;
                        var dc = uc.DataContext;
                        uc.DataContext = null;
                        uc.DataContext = dc;
                    }
                }
                var imports = this.Bar.DataContext;
                this.Bar.DataContext = null;
                this.Bar.DataContext = imports;

                Mouse.OverrideCursor = actualCursor;
            }
            else if (s.Equals("PrestressMaterial"))
            {
                // Opens the project library dialog filtered to prestressing steel materials for
                // the model's design code.
                new GALVENO.UI.StructModel.Libraries.LibraryUI.LibraryController(this.container, this.Project.StructuralModel.DesignCode)
                  .ShowProjectLibraryDialog(typeof(GALVENO.StructModel.Libraries.Material.IMatPrestressSteel), this.Project.ContainerStorage, null, null, this.MainWindow);
            }
            else if (s.Equals("ImportStatus"))
            {
                ShowImportStatus();
            }
            else if (s.Equals("TendonTemplates"))
            {
                // The template manager gets two requests: one for tendon geometry templates and
                // one with an empty string, listed under the "All" resource.
                var tfManager = new SyneLin.TemplateFileManagerUI.TemplateFileManagerUI();
                var templateRequests = new List<Tuple<string, SyneLin.Templates.ITemplateRequest>>();
                templateRequests.Add(new Tuple<string, SyneLin.Templates.ITemplateRequest>(GALVENO.UI.Services.Prestress.Properties.Resources.TendonTemplates, new SyneLin.TemplateFileManagerUI.SimpleStringRequest("TendonGeometryTemplate")));
                templateRequests.Add(new Tuple<string, SyneLin.Templates.ITemplateRequest>(GALVENO.UI.Services.Prestress.Properties.Resources.All, new SyneLin.TemplateFileManagerUI.SimpleStringRequest("")));
                tfManager.OpenTemplateFileManager(this.MainWindow, templateRequests);
            }

            if (obj.ToString() == "ConcreteSetup")
            {
                GALVENO.Services.Setup.ICalculationSetup concSetup = this.Project.ConcreteSetup;

                // The dialog opens only when the project has a concrete setup. On OK, results of
                // all sections are deleted, the view is redrawn and tendon losses are refreshed.
                if (concSetup != null)
                {
                    PropEditDialog dlg = new PropEditDialog(this.Project.ContainerStorage, container, concSetup, false, this.LimitValueProvider, Application.Current.MainWindow);

                    if (dlg.ShowDialog().GetValueOrDefault())
                    {
                        DeleteResultAllSections();

                        DoActionMainView(new object[] { false });
                        RefreshResultLosses();
                    }
                }
            }

            if (obj.ToString() == "ProjectData")
            {
                // Builds the project data editor on a modeler wrapper of this view model; the
                // flags below hide working life, environment, default materials and the project
                // name from editing.
                RcsTDModeler modeler = new RcsTDModeler(this.Project.Modeler, this);

                var projectDataVM = new GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation.ProjectDataViewModel(this.Project.ProjectConcreteCalcData, this.Project.ProjectData, this.Project.ContainerStorage, modeler, GetMatMprlToProjectControl());
              
                projectDataVM.PresentDesignWorkingLife = false;
                projectDataVM.PresentEviromentalSet = false;
                projectDataVM.PresentDefaultConcrete = false;
                projectDataVM.PresentDefaultReinforcement = false;
                projectDataVM.EnableProjectName = false;

                Window window = new PropEditDialog(this.Project.ContainerStorage, container, projectDataVM, false, this.LimitValueProvider, this.MainWindow);
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                if (window.ShowDialog().GetValueOrDefault())
                {
                    // The concrete setup is updated from the edited project data before results
                    // are deleted and the view is redrawn.
                    GALVENO.Services.Setup.ICalculationSetup concSetup = this.Project.ConcreteSetup;
                    if (concSetup != null)
                        concSetup.UpdateConcreteSetup(this.Project.ProjectData, this.Project.ProjectConcreteCalcData);

                    DeleteResultAllSections();
                    // Notifies bindings of the annex and norm code properties, which depend on the
                    // edited project data.
                    this.OnPropertyChanged(nameof(AnnexCode));
                    this.OnPropertyChanged(nameof(AnnexCodeFlag));
                    this.OnPropertyChanged(nameof(NormCode));
                    this.OnPropertyChanged(nameof(NormCodeFlag));
                    this.DoActionMainView(new object[] { false });

                    // TendonLayout is marked dirty even when inactive. If it is active, the loop
                    // below unmarks it and rebinds it at once.
                    var dele = this.regionManager.Regions["DataRegion"].GetView("TendonLayout");
                    if (!this.dirtyViews.Contains(dele))
                    {
                        this.dirtyViews.Add(dele);
                    }
                    foreach (var item in this.regionManager.Regions["DataRegion"].ActiveViews)
                    {
                        this.dirtyViews.Remove(item);

                        if (item is UserControl)
                        {
                            var uc = item as UserControl;
                            var dc = uc.DataContext;
                            uc.DataContext = null;
                            uc.DataContext = dc;
                        }

                    }

                    RefreshResultLosses();
                    // The current tendon's check is refreshed after losses, and only when a tendon
                    // is selected.
                    if (this.Tendons != null && this.Tendons.ActualTendon != null)
                    {
                        this.Tendons.ActualTendon.RefreshTendonCheck();
                    }
                }
            }
        }

      

        /// <summary>
        /// Registers the project's MPRL manager in the Unity container only if none is registered
        /// yet, so the first registration stays. Returns a control built on the container and the
        /// project data code.
        /// </summary>
        private GALVENO.StructModel.Libraries.IMprlItemToProjectControl GetMatMprlToProjectControl()
        {
            if (!this.container.IsRegistered<SyneLin.MPRL.IMprlManager>() && this.Project != null)
                this.container.RegisterInstance<SyneLin.MPRL.IMprlManager>(this.Project.MprlManager);
            return new GALVENO.UI.StructModel.Libraries.LibraryUI.MprlItemToProjectControl(this.container, this.Project.ProjectData.Code);
        }
        bool CanSetting(object arg)
        {
            return true;
        }

        private bool CanModelerCmd(object arg)
        {
            return true;
        }

        /// <summary>
        /// Handles file commands by string; a null parameter does nothing.
        /// </summary>
        private void ModelerCmd(object obj)
        {
            if (obj == null)
            {
                return;
            }
            string cmd = obj.ToString();

            if (cmd == "Exit")
            {
                MainWindow.Close();
            }
            else if (cmd == "Save")
            {
                if (this.Project.Modeler != null)
                {
                    try
                    {
                        // Storage is committed before the modeler saves. The known exception type
                        // shows its own message; any other failure shows the generic saving error.
                        this.Project.ContainerStorage.Commit();
                        this.Project.Modeler.Save();
                    }
                    catch (IdeaException ix)
                    {
                        MessageBox.Show(ix.Message, GALVENO.UI.Services.Prestress.Properties.Resources.ErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    catch
                    {
                        MessageBox.Show(GALVENO.UI.Services.Prestress.Properties.Resources.UnknownErrSaving, GALVENO.UI.Services.Prestress.Properties.Resources.ErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            else if (cmd == "SaveAs")
            {
                if (this.Project.Modeler != null)
                {
                    var actName = this.Project.Modeler.FilePath();
                    // Save As needs an existing file path, which seeds the dialog's file name.
                    if (!string.IsNullOrEmpty(actName))
                    {
                        Microsoft.Win32.SaveFileDialog necw = new Microsoft.Win32.SaveFileDialog();
                        necw.Filter = this.Project.Modeler.SaveFileFilter();
                        necw.FileName = actName;
                        necw.CheckPathExists = false;
                        var dgRes = necw.ShowDialog();
                        if (dgRes.GetValueOrDefault())
                        {
                            var nName = necw.FileName;
                            // Overwrite is confirmed only for a different, existing file;
                            // answering No ends the command. Saving to the same name asks nothing.
                            if (nName != actName)
                            {
                                if (System.IO.File.Exists(nName))
                                {
                                    if (MessageBox.Show(String.Format(GALVENO.UI.Services.Prestress.Properties.Resources.OverwriteFile, nName), GALVENO.UI.Services.Prestress.Properties.Resources.SaveAs,
                                        MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                                    {
                                        return;
                                    }
                                }
                            }
                            try
                            {
                                this.Project.ContainerStorage.Commit();
                                this.Project.Modeler.SaveAs(nName);
                            }
                            catch (IdeaException ix)
                            {
                                MessageBox.Show(ix.Message, GALVENO.UI.Services.Prestress.Properties.Resources.ErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                            catch
                            {
                                MessageBox.Show(GALVENO.UI.Services.Prestress.Properties.Resources.UnknownErrSaving, GALVENO.UI.Services.Prestress.Properties.Resources.ErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }

                            // The project is renamed only after a successful save; both catch
                            // blocks return before this call.
                            RefreshAfterChangeprojectName(nName);

                        }
                    }
                }
            }
            else if (cmd == "Help")
            {
                ZenvanoHelpProvider.ShowPdfHelp(GALVENO.UI.Services.Prestress.Properties.Resources.HelpFile);
            }


        }


        /// <summary>
        /// Takes the new project name from the file name without extension: "D:\proj\Beam1.ext"
        /// gives "Beam1". Both project names are set, Project is notified, the ProjectData view in
        /// MainRegion is rebound and the window title is refreshed.
        /// </summary>
        internal void RefreshAfterChangeprojectName(string newName)
        {
            string actName = System.IO.Path.GetFileNameWithoutExtension(newName);
            this.Project.Name = actName;
            this.Project.ProjectData.ProjectName = actName;


            this.OnPropertyChanged(nameof(this.Project));
            var ucp = this.regionManager.Regions["MainRegion"].GetView("ProjectData") as UserControl;
            if (ucp != null)
            {
                // Reset through null so the view re-reads the renamed project data.
                ucp.DataContext = null;
                ucp.DataContext = this.Project.ProjectData;
            }
            this.MainWindow.Title = WindowTitle;
        }


        #endregion

        #region helper method

        /// <summary>
        /// Writes the tendon summary chapter into the DocPreview view. The chapter is added only
        /// for a valid current member whose prestressed attribute has tendons; otherwise the
        /// document is closed empty. Tendon losses are refreshed at the end in every case.
        /// </summary>
        private void PresentTendonSummary()
        {
            var vis = GetDataView("DocPreview");
            this.regionManager.Regions["DataRegion"].Activate(vis);

            StringBuilder strB = new StringBuilder();
            StartGenerateHtmlDocument(strB, false);

            // Fetched before ActualDesignMember is checked, so pad is tested for null before its
            // tendons are used.
            var pad = GALVENO.Prestress.TendonDesignerProject.PrestressedDesignMemberTools.GetPrestressedAttribute(null, ActualDesignMember, false);
            if (ActualDesignMember != null)
            {
                if (GALVENO.Prestress.TendonDesignerProject.PrestressedDesignMemberTools.IsValidDesignMember(this.Project.StructuralModel, ActualDesignMember))
                {
                    if (pad != null && pad.Tendons != null && pad.Tendons.Any())
                    {
                        // Tendon checks are updated before the chapter is built from
                        // TendonResults.
                        UpdateTendonChecks();

                        // The chapter type follows the design code: EC2 and SIA each have their
                        // own chapter, and any other code throws NotImplementedException.
                        switch (this.Project.StructuralModel.DesignCode)
                        {
                            case CountryCode.EN1992_1_1_2004:
                                UI.Services.Prestress.ChapterSummaryCheckTendonsEc2 sumTendonsEC2 = new UI.Services.Prestress.ChapterSummaryCheckTendonsEc2(
                                  this.TendonResults, new List<TendonsViewModel>() { this.Tendons }, pad.Tendons, this.TendonsStageResultProvider, true, this.Project.ConcreteSetup as GALVENO.Services.Setup.Concrete.IConcSetup);
                                // Explanations are turned on before the chapter is written to the
                                // buffer; the SIA branch does the same.
                                sumTendonsEC2.AddExplanations = true;
                                sumTendonsEC2.AddChapterToStringBuilder(strB);

                                break;
                            case CountryCode.SIA262_2013:
                                var sumTendonsSIA = new UI.Services.Prestress.ChapterSummaryCheckTendonsSIA(
                                  this.TendonResults, new List<TendonsViewModel>() { this.Tendons }, pad.Tendons, this.TendonsStageResultProvider, true, this.Project.ConcreteSetup as GALVENO.Services.Setup.Concrete.IConcSetup);
                                sumTendonsSIA.AddExplanations = true;
                                sumTendonsSIA.AddChapterToStringBuilder(strB);
                                break;
                            default:
                                throw new NotImplementedException("Not implemented code type");
                        }
                    }
                }
            }

            string imageDir = this.Project.GetOutputHtmlDirectory();
            // Closes the document into the preview control, including when no chapter was written.
            EndGenerateHtmlDocument(strB, vis as SyneLin.Controls.Html.HtmlControlIE, imageDir, this.Project.ProjectData);

            RefreshResultLosses();
        }
        #endregion
    }
}
