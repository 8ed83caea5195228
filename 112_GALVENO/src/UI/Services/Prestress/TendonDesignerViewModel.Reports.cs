/*
 * Builds and shows the tendon designer's HTML reports. One is an equivalent-load page written to
 * the project's HTML output directory. The others are brief, standard or detailed protocols
 * rendered into the "ProtocolView" HTML control of the main region. Before a protocol is built,
 * members without document settings get the project default, tendon loss results and equivalent
 * loads are refreshed, and the inputs are bundled for ProtocolBuilderTD. Its chapters are appended
 * to one StringBuilder between StartGenerateHtmlDocument and EndGenerateHtmlDocument. Print
 * commands are enabled only while that view is active in the main region. Other helpers drive the
 * same region manager: the 2D section scene, the data region reset, UI locking while results are
 * awaited, palette setup and ID point export.
 */
using CI.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Collections;
using System.IO;
using System.Windows.Input;
using System.Windows.Media;

using GALVENO.ConcCalculations;
using GALVENO.ConcreteResultsEC2;
using GALVENO.ConcreteSetup;
using CI.ControlLibraryWpf;
using CI.DataModel;
using CI.GraphicModel;
using CI.GraphicModel.Shapes;
using GALVENO.Loading;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Presentation;
using GALVENO.PresenterSetup.Settings;
using GALVENO.PrestressCalculations;
using GALVENO.PrestressCalculations.Bonded;
using GALVENO.PrestressCalculations.General;
using GALVENO.PrestressCalculations.Unbonded;
using GALVENO.PrestressUI;
using GALVENO.ProjectUI;
using GALVENO.ProjectUI.Common.Settings.Reporting;
using GALVENO.Reporting.HtmlProjectWrapper;
using GALVENO.ResultsServices;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete;
using GALVENO.ServicesCommon;
using GALVENO.ServicesCommon.Exception;
using GALVENO.ServicesCommon.Notification;
using GALVENO.ServicesPresentation;
using GALVENO.SingleCheckProject;
using GALVENO.StructModel.Cloning;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Common.HtmlProtocol.Tables;
using GALVENO.UI.Common.Settings.Environment;
using GALVENO.UI.Common.Settings.Presenter;
using GALVENO.UI.Project;
using GALVENO.UI.Services.LoadBalancing;
using GALVENO.UI.Services.Presenters.ToolBar;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.UI.Services.Prestress.Services.ViewModels.Commands;
using GALVENO.UI.Services.Prestress.Services.ViewModels.Utilities;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon;
using GALVENO.UI.Services.TrasfTemplate;
using FixedStructureHelper;
using SyneLin.Controls;
using SyneLin.Controls.Html;
using SyneLin.WsBase;
using PrideZa.Diagnostics;
using Prism.Commands;
using UILocalization=GALVENO.LocalizationUI.Localization;

using Dml.TdStructure;
using Fluent;
using Microsoft.Win32;
using Unity;
using PrideZa.AppErrorHandler;
using DesignMember = GALVENO.StructModel.Structure.DesignMember;
using GALVENO.Prestress.TendonDesignerProject.Settings;
using System.Windows.Controls;
using GALVENO.UI.Services.Prestress.Settings.TendonDesignerSettings;
using GALVENO.StructModel.Presentation.StructPresEditors;
using GALVENO.Services.Prestress.Tools;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// View model for tendons designer wpf view.
    /// </summary>
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
    {
        #region Properties

        /// <summary>
        /// Equivalent forces prepared for the document - can be present only for beam selected in table.
        /// </summary>
        public String DocumentEquivalentLoad
        {
            // Each read of the property rebuilds the HTML page and overwrites the same file, then
            // returns the file path rather than the HTML. RefreshDocumentEquivalentLoad raises the
            // change notification that makes bindings read it again.
            get
            {
                // The document is produced only while Tendons shows tab index 4. On any other tab
                // nothing is written and an empty string is returned.
                if (Tendons.ActualTabIndex != 4)
                    return string.Empty;

                // A null or invalid actual design member also yields an empty string, so no file
                // is written for it.
                if (ActualDesignMember == null || !PrestressedDesignMemberTools.IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
                    return string.Empty;


                var document = new StringBuilder();
                // False is passed as the second argument here, while BuildProtocol passes true for
                // every protocol type except Brief.
                StartGenerateHtmlDocument(document, false);

                List<EquivalentConcentratedLoadSectionDocumentLine> verticalForces;
                List<EquivalentDistributedLoadDocumentLine> horizontalForces;

                // Both lists are output parameters, filled before the two table builders below
                // read them.
                PrepareDocumentForEquivalentLoads(out verticalForces, out horizontalForces);
                // The same resource dictionary, loaded from a pack URI in the GALVENO.PrestressUI
                // assembly, is handed to both table builders.
                var dictionaryEquivalentload = new ResourceDictionary { Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/EquivalentLoad/DictionaryEquivalentload.xaml") };


                var tableConc = new HtmlEquivalentConcentratedLoadTable(dictionaryEquivalentload, verticalForces).Table();
                var tableDist = new HtmlEquivalentDistributedLoadTable(dictionaryEquivalentload, horizontalForces).Table();

                // A null table is treated as nothing to show. When both tables are null no chapter
                // is added, and the page holds only the header and the closing tags.
                if (tableDist != null || tableConc != null)
                {
                    var chapter = new HtmlProtocolChapter();
                    // The chapter title is added at level 1, followed by the concentrated-load
                    // table and then the distributed-load table, each only when present.
                    chapter.AddChapterDestription(Resources.EquivalentPrestressLoad, 1);
                    if (tableConc != null)
                        chapter.AddTable(tableConc, Resources.EquivalentConcentratedLoad);
                    if (tableDist != null)
                        chapter.AddTable(tableDist, Resources.EquivalentDistributedLoad);
                    chapter.AddChapterToStringBuilder(document);
                }

                // The body is closed here, and WriteEndHtml then supplies the rest of the page
                // end.
                document.AppendLine("</body>");

                document.Append(ProtocolHelpersCs.WriteEndHtml());

                // The file name is fixed and joined with a backslash, so every call replaces
                // EquivalentLoad.html in the project's output directory.
                var directory = Project.GetOutputHtmlDirectory();
                var path = directory + "\\EquivalentLoad.html";

                // Supporting files are copied into the output directory before the page is written
                // next to them.
                ProtocolHelpersCs.CopyFiles(directory, false);
                File.WriteAllText(path, document.ToString());
                // The builder is cleared once its text is on disk; only the path leaves the
                // getter.
                document.Clear();
                return path;
            }
        }

        #endregion // Properties

        /// <summary>
        /// Executes report action.
        /// </summary>
        /// <param name="p">Parameter of method.</param>
        private void DoReportSetting(Object[] p)
        {
            // The ProtocolSetting view's content and data context are reset before a new
            // ProtocolSettingsDesignBeamControl is placed in it, so every call shows a freshly
            // built control.
            var rightView = regionManager.Regions["MainRegion"].GetView("ProtocolSetting") as UserControl;
            rightView.Content = null;
            rightView.DataContext = null;
            var customControl = new ProtocolSettingsDesignBeamControl();
            customControl.DisableRcsCheck = DisableRcsCheck;
            customControl.MainWindow = MainWindow;
            rightView.Content = customControl;

            (rightView.Content as ProtocolSettingsDesignBeamControl).Container = container;
            (rightView.Content as ProtocolSettingsDesignBeamControl).NameEditable = false;

            // When a member is selected and its report settings have no document settings yet, the
            // project's DesingMemberDocumentSetting is assigned to it. The control then edits that
            // settings object through the data context.
            if (ActualDesignMember != null)
            {
                if (this.designMembersViewModel.ActualDesignMember.PrestressedAttribute.ReportSetting.DocumentSettings == null)
                    this.designMembersViewModel.ActualDesignMember.PrestressedAttribute.ReportSetting.DocumentSettings = this.Project.DesingMemberDocumentSetting;

                rightView.DataContext = this.designMembersViewModel.ActualDesignMember.PrestressedAttribute.ReportSetting.DocumentSettings;
            }
            else
            {
                // null to update ReportSetting user controls
                rightView.DataContext = null;
            }

            // The settings view is activated in the main region only after its data context is
            // set.
            regionManager.Regions["MainRegion"].Activate(rightView);

            // The data region is switched to the Default view with a null data context, so no
            // member data stays bound there while settings are edited.
            Control dataView = GetDataView("Default") as Control;
            dataView.DataContext = null;
            regionManager.Regions["DataRegion"].Activate(dataView);
        }
        /// <summary>
        /// Executes report action.
        /// </summary>
        /// <param name="p">Parameter of method.</param>
        private void DoReportStandard(Object[] p)
        {
            // Only the current member is put in the list, and an empty list results when there is
            // no member view model. The true flag makes BuildProtocol use the current Tendons view
            // model rather than one per member.
            var selectedBeams = new List<DesignMemberViewModel>();
            if (designMembersViewModel != null)
            {
                selectedBeams.Add(designMembersViewModel.ActualDesignMember);
            }

            // With an empty list, or a null actual member, no member passes the Print check in
            // BuildProtocol, and the AnyBeamForResult text is shown instead.
            BuildProtocol(ProtocolType.Standard, selectedBeams, true);
            Control dataView = GetDataView("Default") as Control;
            dataView.DataContext = null;
            regionManager.Regions["DataRegion"].Activate(dataView);
        }

        /// <summary>
        /// Executes report action.
        /// </summary>
        /// <param name="p">Parameter of method.</param>
        private void DoReportDetailed(Object[] p)
        {
            // The same single-member selection as the standard report, but rendered as a detailed
            // protocol.
            var selectedBeams = new List<DesignMemberViewModel>();
            if (designMembersViewModel != null)
            {
                selectedBeams.Add(designMembersViewModel.ActualDesignMember);
            }
            BuildProtocol(ProtocolType.Detailed, selectedBeams, true);
            // This performs the same data-region reset that DoReportStandard writes out inline.
            ClearDataRegion();
        }

        /// <summary>
        /// Shows the Default data view with its data context cleared, leaving the data region
        /// without bound member data.
        /// </summary>
        private void ClearDataRegion()
        {
            Control dataView = GetDataView("Default") as Control;
            dataView.DataContext = null;
            regionManager.Regions["DataRegion"].Activate(dataView);
        }

        /// <summary>
        /// With actualBeam true the selection is ignored and the list holds only the current
        /// Tendons view model. Otherwise one TendonsViewModel is created per selected member from
        /// the project's bonded and pretensioned tendon containers.
        /// </summary>
        private IList<TendonsViewModel> SelectedBeamsTendonsViewModel(IEnumerable selectedBeams, bool actualBeam)
        {
            if (actualBeam)
            {
                var list = new List<TendonsViewModel>();
                list.Add(Tendons);
                return list;
            }

            var tendonsViewModels = new List<TendonsViewModel>();

            IContainer<IBondedTendon> bp = Project.ContainerStorage.GetContainer<IBondedTendon>();
            IContainer<IPretensionedTendon> pp = Project.ContainerStorage.GetContainer<IPretensionedTendon>();

            // The foreach casts every item to DesignMemberViewModel, so any other element type
            // throws InvalidCastException.
            foreach (DesignMemberViewModel designMemberViewModel in selectedBeams)
            {
                var tendonViewModel = TendonsViewModel.CreateInstance(this, Project.StructuralModel, bp as IContainer, pp as IContainer, designMemberViewModel.DesignMember, Project.Modeler, GetMatMprlToProjectControl());
                // Members for which CreateInstance returns null are left out, so the result can be
                // shorter than the selection.
                if (tendonViewModel != null)
                    tendonsViewModels.Add(tendonViewModel);
            }

            return tendonsViewModels;
        }

        /// <summary>
        /// For each tendon of the current Tendons, losses are computed with the project's concrete
        /// setup, and the after-prestressing result is stored on the tendon view model.
        /// </summary>
        private void UpdateTendonChecks()
        {
            var cs = this.Project.ConcreteSetup;

            foreach (TendonViewModel tendon in Tendons)
            {
                // fill properties on the list
                var tendonResult = this.TendonResults.GetLosses(tendon.Tendon, cs);

                ITendonStageResult stageResultMinT = null;
                ITendonStageResult stageResultMaxT = null;
                // Stage results are requested only when short-term losses exist. The first entry
                // becomes the min and the last the max, so with one stage both point to the same
                // result, and with an empty list both stay null.
                if (tendonResult != null && tendonResult.ListShortTermLosses.Any())
                {
                    var list = this.TendonsStageResultProvider.GetTendonPrestressedStageResult(tendon.Tendon, tendonResult);
                    stageResultMinT = list != null && list.Any() ? list.FirstOrDefault() : null;
                    stageResultMaxT = list != null && list.Any() ? list.LastOrDefault() : null;
                }

                // Tendons without a losses result keep their previous ResultAfterPrestressing
                // value.
                if (tendonResult != null)
                {
                    // A TendonLossesViewModel is built here only to read its Result. It may
                    // receive null for both stage results.
                    var newTendon = new TendonLossesViewModel(tendonResult, stageResultMinT, stageResultMaxT, this.Project.ConcreteSetup as IConcSetup);
                    tendon.ResultAfterPrestressing = newTendon.Result;
                }
            }
        }

        /// <summary>
        /// Generates a protocol of the given type for the selected members in the ProtocolView HTML
        /// control. Document settings are defaulted and tendon checks are refreshed even when
        /// ProtocolView is not an HtmlControlIE, but in that case nothing is rendered.
        /// </summary>
        private void BuildProtocol(ProtocolType type, IEnumerable selectedBeams, bool actualDesignMember)
        {
            // The previous override cursor is saved so it can be restored at the end, also when
            // report generation throws.
            var currentCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {

            foreach (var db in selectedBeams)
            {
                // Members lacking document settings get the project's default, so the Print flag
                // read below finds a settings object. Items that are not DesignMemberViewModel are
                // skipped by this check.
                if (db is DesignMemberViewModel && (db as DesignMemberViewModel).PrestressedAttribute.ReportSetting.DocumentSettings == null)
                    (db as DesignMemberViewModel).PrestressedAttribute.ReportSetting.DocumentSettings = this.Project.DesingMemberDocumentSetting;
            }

            // Loss results on the current tendons are refreshed before any report content is
            // generated.
            UpdateTendonChecks();

            var protocolView = regionManager.Regions["MainRegion"].GetView("ProtocolView") as HtmlControlIE;
            if (protocolView != null)
            {
                var document = new StringBuilder();

                var destinationDirectory = Project.GetOutputHtmlDirectory();
                // The second argument is true for Standard and Detailed and false for Brief. The
                // same flag is later passed to EndGenerateHtmlDocument.
                StartGenerateHtmlDocument(document, type != ProtocolType.Brief);


                ProtocolBuilderOperations operations;

                // Design code B selects the SIA builder operations, and every other design code
                // uses the Ec2 operations.
                if (Project.StructuralModel.DesignCode == CountryCode.B) {
                    operations = new ProtocolBuilderOperationsSIA();
                }
                else
                {
                    operations = new ProtocolBuilderOperationsEc2();
                }

                // Equivalent loads for all tendons in the project are regenerated before the
                // builder reads TendonResults. They are produced as line loads when EqLoadType is
                // Line.
                GenerateEquivalentLoads(TendonResultType.AllInProject, TendonResults.EqLoadType == EquivalentLoadType.Line);

                // All inputs travel to the builder in one parameter object. TendonsViewModels
                // comes from SelectedBeamsTendonsViewModel, so with actualDesignMember true it
                // holds only the current Tendons.
                var inputParam = new ProtocolBuilderTD.InputParam()
                {
                    Type = type,
                    ActualDesignMember = actualDesignMember,
                    TableOfContent = this.Project.DocumentSetting.TableOfContentsEx,
                    Project = Project,
                    SelectedDesignMembers = selectedBeams,
                    TendonResults = this.TendonResults,
                    TendonsStageResultProvider = this.TendonsStageResultProvider,
                    DesignMembersResult = Project.DesignMembersResult,
                    PresentationSettings = this.PresentationSettings,
                    TendonResultSetting = this.TendonResultSetting,
                    LoadBalancingSett = this.loadBalancingSettings,
                    DisableRcsCheck = this.DisableRcsCheck,
                    TendonsViewModels = SelectedBeamsTendonsViewModel(selectedBeams, actualDesignMember),
                    ProjectConcreteCalcData = this.Project.ProjectConcreteCalcData,
                    OutputDirectory = destinationDirectory,
                    Operations = operations
                };


                // All report content is wrapped in a div with id report, which is closed after the
                // chapters or the placeholder text.
                document.AppendFormat("<div id=\"{0}\">", "report");
                // Chapters are generated only when the selection, read as
                // IList<DesignMemberViewModel>, holds at least one non-null member whose report
                // Print flag is set. Otherwise the AnyBeamForResult text is written.
                if (inputParam.SelectedDesignMembers != null
                    && (inputParam.SelectedDesignMembers as IList<DesignMemberViewModel>)
                    .Where(b => b != null && b.PrestressedAttribute.ReportSetting.Print)
                    .Any())
                {
                    IList<HtmlProtocolChapter> chapters;
                    chapters = new ProtocolBuilderTD(this.Project.DocumentSetting).Generate(inputParam);
                    // A null or empty chapter list from the builder is replaced by a single
                    // chapter carrying the EmptyReport text.
                    if (chapters == null || !chapters.Any())
                    {
                        var noDataChapter = new HtmlProtocolChapter();
                        noDataChapter.AddText(Resources.EmptyReport);
                        noDataChapter.AddChapterToStringBuilder(document);
                    }
                    else
                    {
                        // Chapters are appended in the order the builder returned them.
                        foreach (var chapter in chapters)
                        {
                            chapter.AddChapterToStringBuilder(document);
                        }
                    }
                }
                else
                {
                    var noMemberBeamChapter = new HtmlProtocolChapter();
                    noMemberBeamChapter.AddText(Resources.AnyBeamForResult);
                    noMemberBeamChapter.AddChapterToStringBuilder(document);
                }
                document.Append("</div>");

                // ProtocolView is activated in the main region before the document is finished,
                // unless it is already active.
                if (!regionManager.Regions["MainRegion"].ActiveViews.Contains(protocolView))
                {
                    regionManager.Regions["MainRegion"].Activate(protocolView);
                }
                EndGenerateHtmlDocument(document, protocolView, destinationDirectory, Project.ProjectData, type != ProtocolType.Brief);
                // After rendering, loss results are refreshed and PrintCommand re-evaluates its
                // state, because CanPrint depends on ProtocolView being active.
                RefreshResultLosses(true);
                PrintCommand.RaiseCanExecuteChanged();
            }
            }
            finally
            {
                Mouse.OverrideCursor = currentCursor;
            }
        }

        /// <summary>
        /// Executes report action.
        /// </summary>
        /// <param name="obj">Command parameter.</param>
        private void ReportAction(object obj)
        {
            // The command parameter must not be null, since ToString is called on it directly.
            // Strings other than the four handled below do nothing.
            var act = obj.ToString();

            if (act.Equals("ReportAllBrief"))
            {
                // With the ActualBeam report type no protocol is built for all members. The main
                // view switches to BeamDefinition instead; the same rule applies to the standard
                // and detailed variants.
                if (PresentationSettings.UncoiledView.BeamReportType == TendonDesignerPresentationSettings.BeamsDocumentationType.ActualBeam)
                {
                    SwitchMainView(NavigatorCommands.BeamDefinition);
                }
                else
                {
                    // All DesignMembers are passed with actualDesignMember false, so a
                    // TendonsViewModel is created for each member.
                    BuildProtocol(ProtocolType.Brief, DesignMembers, false);
                }
            }
            else if (act.Equals("ReportAllStandard"))
            {
                if (PresentationSettings.UncoiledView.BeamReportType == TendonDesignerPresentationSettings.BeamsDocumentationType.ActualBeam)
                {
                    SwitchMainView(NavigatorCommands.BeamDefinition);
                }
                else
                {
                    BuildProtocol(ProtocolType.Standard, DesignMembers, false);
                }
            }
            else if (act.Equals("ReportAllDetailed"))
            {
                if (PresentationSettings.UncoiledView.BeamReportType == TendonDesignerPresentationSettings.BeamsDocumentationType.ActualBeam)
                {
                    SwitchMainView(NavigatorCommands.BeamDefinition);
                }
                else
                {
                    BuildProtocol(ProtocolType.Detailed, DesignMembers, false);
                }
            }
            else if (act.Equals("ReportAllSettings"))
            {
                // The dialog edits the project document setting together with the default member
                // document setting.
                var vm = new TendonDesignerDocumentSettingViewModel(Project.DocumentSetting, Project.DesingMemberDocumentSetting);
                // isAllData is false only when the report settings tab is the actual tab.
                var isAllData = actualTab != NavigatorCommands.SettingReport;
                var docSettings = new ProtocolSettingsDesignBeamsControl(container, vm, DisableRcsCheck, isAllData);
                var propEditDialog = new PropEditDialog(Project.ContainerStorage, container, docSettings, null, MainWindow);
                propEditDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Can execute report action.
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool CanReportAction(object arg)
        {
            // Report commands are always enabled, whatever the argument.
            return true;
        }

        /// <summary>
        /// Print documentation.
        /// </summary>
        /// <param name="obj">Type of print.</param>
        private void Print(object obj)
        {
            // The protocol view is activated before its type is checked. When it is not an
            // HtmlControlIE, the method returns without opening any dialog.
            try
            {
                object protocolView = regionManager.Regions["MainRegion"].GetView("ProtocolView");
                regionManager.Regions["MainRegion"].Activate(protocolView);
                HtmlControlIE htmlControl = protocolView as HtmlControlIE;
                if (htmlControl == null)
                {
                    return;
                }

                // "Print", "Preview" and "SaveAs" choose the dialog. Null or any other value falls
                // back to the print preview.
                if (obj != null && obj.ToString() == "Print")
                {
                    htmlControl.ShowPrintDialog();
                }
                else if (obj != null && obj.ToString() == "Preview")
                {
                    htmlControl.ShowPrintPreviewDialog();
                }
                else if (obj != null && obj.ToString() == "SaveAs")
                {
                    htmlControl.ShowSaveAsDialog(SharedAppData.SubApp);
                }
                else
                {
                    htmlControl.ShowPrintPreviewDialog();
                }
            }
            catch (OutOfMemoryException)
            {
                // Only OutOfMemoryException is caught and reported with a message box; other
                // exceptions propagate to the caller.
                MessageBox.Show(Resources.PrintDocumentOutOfmemory);
            }
        }

        /// <summary>
        /// Can execute report action.
        /// </summary>
        /// <param name="arg">Print type.</param>
        /// <returns>True if print is available.</returns>
        private bool CanPrint(object arg)
        {
            // Printing is disabled unless ProtocolView is active in the main region and is an
            // HtmlControlIE.
            object protocolView = regionManager.Regions["MainRegion"].GetView("ProtocolView");
            if (!regionManager.Regions["MainRegion"].ActiveViews.Contains(protocolView))
            {
                return false;
            }

            if (protocolView is HtmlControlIE)
            {
                // For SaveDocumentAs, a nonzero value under the key marked TRIAL_LICENCE disables
                // the command, while a missing key leaves it enabled. The argument must not be
                // null, since Equals is called on it.
                if (arg.Equals("SaveDocumentAs"))
                {
                    object data;
                    CI.Common.DE.Instance.Data.TryGetValue(1030, out data); // TRIAL_LICENCE
                    // The stored value is unboxed as uint, so it must have been stored as a uint
                    // for the cast to succeed.
                    if (data != null && (uint)data > 0)
                        return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks whether the RCS check is available; for a demo project it is enabled.
        /// </summary>
        private bool RCSProtection()
        {
            // visible starts false, so if key 1001 is absent the result stays false whatever
            // follows. Each further key that is present must hold a nonzero uint, and an absent
            // key leaves the result unchanged. For example, 1001 = 1 and 1005 = 0 give false.
            bool visible = false;
            object data;
            CI.Common.DE.Instance.Data.TryGetValue(1001, out data);
            if (data != null)
                visible = (uint)data != 0;
            CI.Common.DE.Instance.Data.TryGetValue(1005, out data);
            if (data != null)
                visible = visible && ((uint)data != 0);
            CI.Common.DE.Instance.Data.TryGetValue(1008, out data);
            if (data != null)
                visible = visible && ((uint)data != 0);
            CI.Common.DE.Instance.Data.TryGetValue(1016, out data);
            if (data != null)
                visible = visible && ((uint)data != 0);
            CI.Common.DE.Instance.Data.TryGetValue(1019, out data);
            if (data != null)
                visible = visible && ((uint)data != 0);
            // Because && short-circuits, ListBuilder is called only while visible is still true.
            visible = visible && ToolbarProvider.ListBuilder();


            // -1 marks a design code without a code-dependent key. Only codes E and B have one,
            // and any other code forces visible to false below.
            var codeDependantValue = -1;

            switch (Project.StructuralModel.DesignCode)
            {
                case CountryCode.E:
                    {
                        codeDependantValue = 1003; // BEAM CALC
                    }
                    break;

                case CountryCode.B:
                    {
                        codeDependantValue = 1011; // Ultimate calcs
                    }
                    break;
            }

            if (codeDependantValue == -1)
            {
                visible = false;
            }
            else
            {
                // A missing code-dependent key leaves visible unchanged; a present one must be
                // nonzero.
                CI.Common.DE.Instance.Data.TryGetValue(codeDependantValue, out data);
                if (data != null)
                    visible = visible && ((uint)data != 0);
            }            

            // When the checks fail, the demo path is tried. Key 866 must hold byte 1 and the key
            // marked IS_DEMO a nonzero uint; otherwise the false result is returned at once.
            if (!visible)
            {
                bool demoRun = false;
                object dataDemo;
                if (CI.Common.DE.Instance.Data.TryGetValue(866, out dataDemo) && dataDemo != null)
                {
                    // The value under key 866 is unboxed as byte, unlike the other keys, which are
                    // read as uint.
                    if ((byte)dataDemo == 1)
                    {
                        if (CI.Common.DE.Instance.Data.TryGetValue(1006, out dataDemo)) // IS_DEMO
                            if (dataDemo != null)
                            {
                                demoRun = ((uint)dataDemo != 0);
                            }
                    }
                }

                if (!demoRun)
                    return visible;

                // In a demo run the result becomes that of CheckDemoProject, replacing the outcome
                // of the flag checks above.
                visible = CheckDemoProject(demoRun);

                if (visible)
                {
                    // On success, the code-dependent key and the listed keys are removed and then
                    // written back as uint 1. Later reads of these keys, including the checks
                    // above on the next call, then see nonzero values.
                    if (codeDependantValue != -1)
                    {
                        CI.Common.DE.Instance.Data.Remove(codeDependantValue);
                    }

                    CI.Common.DE.Instance.Data.Remove(1001);
                    CI.Common.DE.Instance.Data.Remove(1002);
                    CI.Common.DE.Instance.Data.Remove(1004);
                    CI.Common.DE.Instance.Data.Remove(1005);
                    CI.Common.DE.Instance.Data.Remove(1008);
                    CI.Common.DE.Instance.Data.Remove(1016);
                    CI.Common.DE.Instance.Data.Remove(1019);
                    CI.Common.DE.Instance.Data.Remove(1033);
                    CI.Common.DE.Instance.Data.Remove(1037);
                    CI.Common.DE.Instance.Data.Remove(1041);
                    CI.Common.DE.Instance.Data.Remove(1046);

                    if (codeDependantValue != -1)
                    {
                        CI.Common.DE.Instance.Data[codeDependantValue] = (uint)1;
                    }

                    CI.Common.DE.Instance.Data[1001] = (uint)1; // monolithFlexuralRslt
                    CI.Common.DE.Instance.Data[1002] = (uint)1; // monolithShResult
                    CI.Common.DE.Instance.Data[1004] = (uint)1; // monolithShDimRslt
                    CI.Common.DE.Instance.Data[1005] = (uint)1; // monolithLongBarRslt
                    CI.Common.DE.Instance.Data[1008] = (uint)1; // monolithLongBarDimRslt
                    CI.Common.DE.Instance.Data[1016] = (uint)1; // unbondedlShLongBarRslt
                    CI.Common.DE.Instance.Data[1019] = (uint)1; // unbondedLongDimRslt
                    CI.Common.DE.Instance.Data[1033] = (uint)1; // monolithShConcStressRslt
                    CI.Common.DE.Instance.Data[1037] = (uint)1; // monolithLongBarConcStressRslt
                    CI.Common.DE.Instance.Data[1041] = (uint)1; // monolithShLongBarMinReinfOptRslt
                    CI.Common.DE.Instance.Data[1046] = (uint)1; // CI_US_DELTA3
                }
            }

            // The value returned reflects the flag checks, or the CheckDemoProject result when the
            // demo path was taken.
            return visible;
        }

        /// <summary>
        /// Enable or disable ribbon accordionGroups depending on rsc connection.
        /// </summary>
        /// <param name="obj">Actual navigator tab.</param>
        private void UpdateRibbonAccProtection(NavigatorCommands obj)
        {
            // Nothing changes while rcsProtectionCheck is true. Groups are only ever collapsed
            // here, never made visible again.
            if (rcsProtectionCheck)
                return;
            // The tab is matched by comparing enum names as strings. Only BeamDefinition affects
            // the ribbon.
            if (obj.ToString() == NavigatorCommands.BeamDefinition.ToString())
            {
                // The HomeBeamDefinition tab is looked up by name among non-null tabs, and its
                // check group is collapsed if the tab is found.
                var item = tabs.FirstOrDefault(t => t != null && t.Name == "HomeBeamDefinition");
                if (item != null)
                    (item as BeamDefinitionTab).checkGroup.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Refresh a document for equivalent load. A new document is generated.
        /// </summary>
        public void RefreshDocumentEquivalentLoad()
        {
            // Raising this notification makes bindings read DocumentEquivalentLoad again, and its
            // getter rewrites the HTML file.
            OnPropertyChanged("DocumentEquivalentLoad");
        }

        /// <summary>
        /// Refresh a document for stress calculation. A new document is generated.
        /// </summary>
        public void RefreshStressCalculation()
        {
            // Raises the change notification for DocumentStressCalculation so bindings read its
            // value again.
            OnPropertyChanged("DocumentStressCalculation");
        }


        private void InitializePalette()
        {
            // The first element of the project's palette container becomes the palette setting.
            // With an empty container, a new PaletteSettingItems is created, and it is not added
            // to the container here.
            var paletteContainer = this.Project.ContainerStorage.GetContainer<IPaletteSettingItems>();

            if (paletteContainer.GetElements().Values.Any())
            {
                foreach (var element in paletteContainer.GetElements().Values)
                {
                    paletteSetting = element;
                    break;
                }
            }
            else
            {
                paletteSetting = new PaletteSettingItems();
            }

            var paletteItems = PaletteSetting.PaletteItems;

            // SolutionPointId and SolutionPointIdYellow items are added with fixed colours only
            // when missing, so repeated calls do not duplicate them.
            var maxCompression = paletteItems.Find(it => it.PaletteSettingItem == PaletteSettingItem.SolutionPointId);

            if (maxCompression == null)
            {
                paletteItems.Add(new PaletteItem() { Color = Color.FromArgb(255, 0, 0, 255), PaletteSettingItem = PaletteSettingItem.SolutionPointId });
            }

            var maxTension = paletteItems.Find(it => it.PaletteSettingItem == PaletteSettingItem.SolutionPointIdYellow);
            if (maxTension == null)
            {
                paletteItems.Add(new PaletteItem() { Color = Color.FromArgb(255, 255, 0, 255), PaletteSettingItem = PaletteSettingItem.SolutionPointIdYellow });
            }

            // An existing BackgroundOfText item is recoloured to a fixed colour with alpha 100 on
            // every call; an absent one is not created.
            var textColor = paletteItems.Find(it => it.PaletteSettingItem == PaletteSettingItem.BackgroundOfText);
            if (textColor != null)
            {
                textColor.Color = Color.FromArgb(100, 255, 255, 100);
            }

            // CssTendonOffsetOutline keeps its red, green and blue values and only gets alpha 100;
            // an absent item is not created.
            var tendonPaletteItem = paletteItems.Find(it => it.PaletteSettingItem == PaletteSettingItem.CssTendonOffsetOutline);
            if (tendonPaletteItem != null)
            {
                tendonPaletteItem.Color = Color.FromArgb(100, tendonPaletteItem.Color.R, tendonPaletteItem.Color.G, tendonPaletteItem.Color.B);
            }


            // The filter replaces any previous one and limits the palette to these seven items.
            paletteSetting.Filter = new List<PaletteSettingItem>() {
                    PaletteSettingItem.SectionFill, PaletteSettingItem.BackgroundOfText, PaletteSettingItem.BoundaryInteractionDiagram,
                    PaletteSettingItem.SolutionPointId, PaletteSettingItem.SolutionPointIdYellow, PaletteSettingItem.DimensionLine,
                    PaletteSettingItem.CssTendonOffsetOutline };
            
        }

        /// <summary>
        /// Prepares cross section with CSS.
        /// </summary>
        /// <param name="zoomAll">If the visualisation should be zoomAll.</param>
        private void ViewCssInSection(bool zoomAll)
        {
            // The View2D scene control is activated, and its scene, or a new Scene2D when it has
            // none, is cleared. The cross-section is drawn only for a valid current member that
            // has an actual cross-section; otherwise the scene is shown empty.
            SceneControl2D viewScene = regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;
            regionManager.Regions["MainRegion"].Activate(viewScene);

            var scene = viewScene.PresenterScene.Scene ?? new CI.SceneDrw2D.Scene2D();
            scene.ClearItems();

            if (DesignMembers != null
                && DesignMembers.ActualDesignMember != null
                && DesignMembers.ActualDesignMember.ActualCss != null
                && PrestressedDesignMemberTools.IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
            {
                // The default of 12 is always replaced. With TxtSizeByDevice the negated value
                // TxtHeightDim / 1000 is used, so 2000 gives -2. Otherwise TxtHeightDim / 100 *
                // 1.25 is used, so 800 gives 10.
                double defaultTextHeight = 12;
                if (PresentationSettings.UncoiledView.TxtSizeByDevice)
                {
                    defaultTextHeight = -PresentationSettings.UncoiledView.TxtHeightDim / 1000;
                }
                else
                {
                    defaultTextHeight = (PresentationSettings.UncoiledView.TxtHeightDim / 100) * 1.25;
                }

                // The actual tendon is highlighted in the section, and dimension lines follow the
                // view setting ViewCssDimLines.
                DesignMembers.ActualDesignMember.ActualCss.CssScene(scene, ActualTendon, null, null, GetViewSetting().ViewCssDimLines, defaultTextHeight, true);
            }

            viewScene.UpdateScene(scene, true);
            // The view is fitted to the scene content only when zoomAll is requested; otherwise
            // the current zoom is kept.
            if (zoomAll)
            {
                viewScene.PresenterScene.ZoomAll();
            }

            // The view is activated again after its scene is updated.
            regionManager.Regions["MainRegion"].Activate(viewScene);
        }

        /// <summary>
        /// Hide or enable ui elements
        /// </summary>
        private void HideEnableUI()
        {
            // The UI is enabled unless the calculation status is WaitingForResults.
            bool enabled = (CurrentCalculationStatus != GALVENO.ServiceTypes.CalculationControl.CalculationStatus.WaitingForResults);

            // Disabled views in the data region take no hit tests or focus and are shown at 0.4
            // opacity. Only views that are UIElements are touched.
            foreach (var view in regionManager.Regions["DataRegion"].ActiveViews)
            {
                if (view is UIElement)
                {
                    (view as UIElement).IsHitTestVisible = enabled;
                    (view as UIElement).Focusable = enabled;
                    (view as UIElement).Opacity = enabled ? 1 : 0.4;
                }
            }

            // Ribbon
            Bar.IsEnabled = enabled;
            //Navigator
            object beamDefNavigator = regionManager.Regions["NavigatorRegion"].GetView("MainNavigator");
            // The main navigator follows the same rule as the data views, while the ribbon Bar is
            // simply disabled.
            if (beamDefNavigator is UIElement)
            {
                (beamDefNavigator as UIElement).IsHitTestVisible = enabled;
                (beamDefNavigator as UIElement).Focusable = enabled;
                (beamDefNavigator as UIElement).Opacity = enabled ? 1 : 0.4;
            }
        }

        /// <summary>
        /// Prepare ID points for export
        /// </summary>
        /// <param name="obj">The export destination as a string </param>
        private void TendonPointsExport(object obj)
        {
            // Only the "ToFile" destination is handled, and other values do nothing. A null
            // parameter throws, since ToString is called on it.
            if (obj.ToString() == "ToFile")
            {
                var filter = "ID points (*.txt)|;*.txt|" +
                            "All files (*.*)|*.*";
                var caption = "Open file";
                var file = GALVENO.UI.Common.FileDialogHelper.SaveFile(filter, caption, "");
                // A null file, as returned when the dialog yields no file, leaves nothing written.
                if (file != null)
                {
                    SaveToTXT(file);
                }
            }
        }
    } // class TendonDesignerViewModel
} // namespace GALVENO.UI.Services.Prestress
