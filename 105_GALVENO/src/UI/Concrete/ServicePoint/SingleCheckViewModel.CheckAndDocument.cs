/*
 * Presents single check results as HTML, runs check and design calculations on background tasks,
 * reacts to their progress, builds brief and detailed HTML documents, and handles printing,
 * export, user-triggered force recalculation and a temp directory. One lazily created status
 * object is shared by calculations and document generation. Before each run it is reset and its
 * CalculationChanged event is rewired to either the CalculationChanged or the DocumentChanged
 * handler, and the status bar progress item is pointed at it. Handlers marshal onto the main
 * view's dispatcher, present results, and set CurrentCalculationStatus back from Active to
 * Finished. HTML output is always assembled as StartGenerateHtmlDocument, then content, then
 * EndGenerateHtmlDocument.
 */
using GALVENO.Annotations;
using CI.Common;
using CI.Common.CalculationControl;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.ConcServicePresentation;
using Control = System.Windows.Controls.Control;
using GALVENO.ConcServicePresentation.Protocol;

using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.Results;
using GALVENO.Results.Checks;
using CI.ControlLibraryWpf;
using GALVENO.ConcServicePresentation.Presenters;
using CI.ProjectData;
using SyneLin.WsBase;
using Prism.Logging;
using Prism.Regions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using GALVENO.Concrete.Setup;
using GALVENO.Calculation;

using CI.SceneDrw2D;
using GALVENO.Concrete.Design;

using GALVENO.ServiceTypes;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinfSect;
using GALVENO.ServiceTypes.EnvelopeService;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Setup;

using GALVENO.UI.Biax;
using Unity;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.UI.Concrete.ServicePoint.LoadImport;

using GALVENO.UI.Common;
using GALVENO.UI.Services;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System.ComponentModel;
using System.IO;
using System.Text;
using GALVENO.UI.Concrete.ServicePoint.Interactions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using System.Windows.Documents;
using PrideZa.WebBrowser;
using System.Windows.Shell;
using SyneLin.MprlClient;
using GALVENO.UI.Misc;
using GALVENO.Material;
using GALVENO.ReinforcedSection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.ActionStages;

namespace GALVENO.UI.Concrete.ServicePoint
{
	public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
	{
		/// <summary>
		/// Renders a result as an HTML chapter when a Block view is registered for the result's
		/// type; otherwise it simply binds the result as the DataContext of requiredView.
		/// </summary>
		public void PresentResult(IResultCheckBase result, ActualResultCombi actualResultCombi, Control requiredView)
		{
			// The registration name is the full type name returned by GetType().ToString(), so
			// each result type needs its own named Block registration; a null result goes to the
			// else branch and sets the view's DataContext to null.
			if (result != null && container.IsRegistered<Block>(result.GetType().ToString()))
            {
                // When the selected section is not staged this is null, and the reference point
                // below falls back to default(Point).
                IStagedSection checkSection = SelectedSingleCheckSection is IStagedSection ? (IStagedSection)SelectedSingleCheckSection : null;

                StagedSection selectedSection = SelectedCheckSection is StagedSection ? (StagedSection)SelectedCheckSection : null;
                // Stays null unless the section is a StagedSection and forces are recalculated to
                // the cross-section; the view model then receives no per-stage reference points.
                IDictionary<double, Point> refrPoints = null;
                if (selectedSection != null && Project.ResultPresentationSetting.RecalcForcesToCss)
                    refrPoints = selectedSection.ActionStages.GetReferencePoints();

                // Null when the code-dependent data is not Eurocode-style data; the default
                // NationalAnnexCode is passed in that case.
                IProjectDataEc dataEc = Project.ProjectData.CodeDependentData as IProjectDataEc;

                // SelectedSingleCheckSection is dereferenced here without a null test, so this
                // branch requires a selected section even though the staged cast above tolerates
                // other types.
                var resultModel = new GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel(dataEc?.AnnexCode ?? default(NationalAnnexCode), result, Project.ConcreteSetup,
                    SelectedSingleCheckSection.ReinfSection, actualResultCombi, PresentSectionCheckCapacitty(), null)
                {
                    ReferencePoint = Project.ResultPresentationSetting.RecalcForcesToCss && checkSection != null ? checkSection.ReferencePoint : default(Point),
                    ReferencePoints = refrPoints,
                    TypeDetailedConcrete = ConvertDetailedType(Project.ResultPresentationSetting.TypeDepictStrainConcrete),
                    TypeDetailedReinforcement = ConvertDetailedType(Project.ResultPresentationSetting.TypeDepictStrainReinfBar),
                    TypeDetailedTendon = ConvertDetailedType(Project.ResultPresentationSetting.TypeDepictStrainTendonBar)
                };

                // The Block becomes the template whose DataContext is the new result view model;
                // any HTML chapter content is read from it below.
                var content = container.Resolve<Block>(result.GetType().ToString());
                content.DataContext = resultModel;

                // If the resolved Block is not an HtmlProtocolChapter, the document gets only the
                // default start and end elements.
                HtmlProtocolChapter resultChapter = content as HtmlProtocolChapter;

                StringBuilder sb = new StringBuilder();

                // default document element
                StartGenerateHtmlDocument(sb, null);

                // The chapter appends its own HTML after the default head written by
                // StartGenerateHtmlDocument, which was called with no builder parameters.
                if (resultChapter != null)
                {
                    resultChapter.AddChapterToStringBuilder(sb);
                }

                string pathOutDir = Project.GetOutputHtmlDirectory();

                // requiredView is cast to HtmlControl here; a view of another type yields null for
                // the target control.
                EndGenerateHtmlDocument(sb, requiredView as PrideZa.WebBrowser.Html.HtmlControl, pathOutDir, null);
            }
			else
			{
                // Used both for a null result and for result types with no registered Block.
                requiredView.DataContext = result;
            }
		}

		/// <summary>
		/// Maps the presentation setting for strain depiction to the detail level used by the
		/// result view model; any unlisted value falls through to BarDetailed, the same as
		/// eAllDepict.
		/// </summary>
		private DetailedResultInPoint ConvertDetailedType(StrainDepictType type)
		{
			switch (type)
			{
				case StrainDepictType.eNoStrainDepict:
					return DetailedResultInPoint.NotDetailed;
				case StrainDepictType.eExtremeDepict:
					return DetailedResultInPoint.ExtremeDetailed;
				case StrainDepictType.eAllDepict:
					return DetailedResultInPoint.BarDetailed;
				default:
					return DetailedResultInPoint.BarDetailed;
			}
		}

		#region Calculation methods

		/// <summary>
		/// Runs the check with the CheckAll tag over every ISingleCheckSection stored in the
		/// project's container storage.
		/// </summary>
		private void CheckAllSections() {
            SectionSelection sectionSelection = new SectionSelection(Project.ContainerStorage.GetContainer<ISingleCheckSection>().GetElements().Values, null);
            DoSectionCheck(GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.CheckAll, sectionSelection);
		}

		/// <summary>
		/// Do check of concrete section selection
		/// </summary>
		/// <param name="tag"></param>
		/// <param name="sectionSelection"></param>
        internal void DoSectionCheck(object tag, SectionSelection sectionSelection)
		{
			// init notification class (observer)

			CalulationStatusImpl calcStatus = this.lazycalcStatus.Value;
            // The status object is reused across checks, designs and document runs, so it is reset
            // first; Total is then the number of extremes in the selection and drives the progress
            // fraction.
            calcStatus.Reset();

			// Total is - number of LC in Extreme + Number of Sections
			calcStatus.Total = sectionSelection.ExtremesCount; 

			// tag says what type of calculation should be done
			calcStatus.Tag = tag; 
			// Removing both handlers before adding one leaves exactly one CalculationChanged
			// subscription and no DocumentChanged subscription, whatever the previous run wired;
			// removing a handler that is not subscribed has no effect on a C# event.
			calcStatus.CalculationChanged -= DocumentChanged;
			calcStatus.CalculationChanged -= CalculationChanged;
			calcStatus.CalculationChanged += CalculationChanged;

			// Update UI - Add handler
            Control requiredViewStatusBar = RegionManager.Regions["StatusBarRegion"].GetView("MainStatusBar") as Control;
            // FindChild results are used without null checks, so the main status bar must contain
            // elements named CalcStatusBarItem and statusBarTxt.
            CalcProgressStatusItem progressBar = CommonUIHelper.FindChild<CalcProgressStatusItem>(requiredViewStatusBar, "CalcStatusBarItem");
            // The progress bar observes this status until a final notification sets
            // ObservedCalculation back to null.
            progressBar.ObservedCalculation = calcStatus;
            TextBlock statusBarTxt = CommonUIHelper.FindChild<TextBlock>(requiredViewStatusBar, "statusBarTxt");
            statusBarTxt.Text = Resources.Calculation;

			// nastavit prislusny stav softwaru
			if (mySFLibInstance != null)
				mySFLibInstance.Enable();


			// Windows taskbar progress is switched on for the main window during the run.
			mainView.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Normal;

			// Set to Active before the run starts; only the status callbacks set it back to
			// Finished.
			CurrentCalculationStatus = ServiceTypes.CalculationControl.CalculationStatus.Active;

			var calculationController = GetChecksController();

            // Sections are updated from the selection before the controller starts.
            viewModelOperations.UpdateSections(sectionSelection);

			// vypocet probiha na pozadi - toto je vhodne na zmenu sceny osvohlujici progress
			var sceneControl = RegionManager.Regions["MainRegion"].GetView("concrResultView")
				as SceneControl2D;

            // The result scene is replaced by an empty Scene2D, so stale graphics are not shown
            // while the background run is in progress.
            sceneControl.PresenterScene.RewriteScene(new CI.SceneDrw2D.Scene2D(), true);

			// odpaleni tasku
			calculationController.Run(calcStatus, calcManager, 
                sectionSelection, this.Project.ProjectResults)
                .ContinueWith(r =>
				{
					// Canceled tasks are ignored and faulted ones only logged; resetting the
					// status bar and CurrentCalculationStatus depends entirely on the
					// notifications routed to CalculationChanged.
					if (!r.IsCanceled && r.Exception != null)
					{
						// getdescription throw exception in Debug
						string detail = r.Exception.GetDescription(10);

						container.Resolve<ILoggerFacade>().Log(detail, Category.Exception, Priority.High);
					}
				});
		}

        /// <summary>
        /// Delegates to viewModelOperations, which supplies the service that performs checks.
        /// </summary>
        private IConcSectionCalcService GetChecksController()
        {
			return viewModelOperations.GetChecksController();
        }

		/// <summary>
		/// Do iterations of concrete section selection
		/// </summary>
		/// <param name="tag"></param>
		/// <param name="sectionSelection"></param>
		internal void DoSectionDesign(object tag, SectionSelection sectionSelection)
		{
			// init notification class (observer)

			CalulationStatusImpl calcStatus = this.lazycalcStatus.Value;
			// Prepares and starts a design run with the same status wiring and UI preparation as
			// DoSectionCheck, but uses the design controller and does not touch mySFLibInstance.
			calcStatus.Reset();

			// Total is - number of LC in Extreme + Number of Sections
			calcStatus.Total = sectionSelection.ExtremesCount;

			// tag says what type of calculation should be done
			calcStatus.Tag = tag;
			// Same rewiring as for checks: exactly one CalculationChanged subscription remains.
			calcStatus.CalculationChanged -= DocumentChanged;
			calcStatus.CalculationChanged -= CalculationChanged;
			calcStatus.CalculationChanged += CalculationChanged;

			// Update UI - Add handler
			Control requiredViewStatusBar = RegionManager.Regions["StatusBarRegion"].GetView("MainStatusBar") as Control;
			CalcProgressStatusItem progressBar = CommonUIHelper.FindChild<CalcProgressStatusItem>(requiredViewStatusBar, "CalcStatusBarItem");
			progressBar.ObservedCalculation = calcStatus;
			TextBlock statusBarTxt = CommonUIHelper.FindChild<TextBlock>(requiredViewStatusBar, "statusBarTxt");
			statusBarTxt.Text = Resources.Calculation;

			mainView.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Normal;

			CurrentCalculationStatus = ServiceTypes.CalculationControl.CalculationStatus.Active;

			var designController = GetDesignController();

            viewModelOperations.UpdateSections(sectionSelection);

            // vypocet probiha na pozadi - toto je vhodne na zmenu sceny osvohlujici progress
            var sceneControl = RegionManager.Regions["MainRegion"].GetView("concrResultView")
                as SceneControl2D;
			// Clears the result scene before the background design run.
			sceneControl.PresenterScene.RewriteScene(new CI.SceneDrw2D.Scene2D(), true);

            // odpaleni tasku
			designController.Run(calcStatus, calcManager, 
                 sectionSelection, this.Project.ProjectResults)
                .ContinueWith(r =>
				{
					// Only non-canceled failures are logged; the UI reset depends on status
					// notifications.
					if (!r.IsCanceled && r.Exception != null)
					{
						// getdescription throw exception in Debug
						string detail = r.Exception.GetDescription(10);

						container.Resolve<ILoggerFacade>().Log(detail, Category.Exception, Priority.High);
					}
				});
		}

		#endregion

		#region Calculation notification 

		/// <summary>
		/// Asks the list view model shown in ProjectItemsPresenter to refresh results, but only in
		/// the reinforced sections and design members states; in other states, or when the view or
		/// its content has a different type, nothing happens.
		/// </summary>
		private void RefreshResultsListView()
		{
			if (ControlerState == ConcServicePresentStateEnum.ReinforcedCrossSections)
			{
				UserControl control = RegionManager.Regions["MainRegion"].GetView("ProjectItemsPresenter") as UserControl;

				if (control != null)
				{
					ReinforcedSectionsControl view = control.Content as ReinforcedSectionsControl;
					ReinforcedSectionsControlVM vm = view?.DataContext as ReinforcedSectionsControlVM;
					vm?.UpdateResultInReinfSections(this);
				}
			}
			else if (ControlerState == ConcServicePresentStateEnum.DesignMembers)
			{
				UserControl control = RegionManager.Regions["MainRegion"].GetView("ProjectItemsPresenter") as UserControl;

				if(control != null)
				{
					DesignMembersControl view = control.Content as DesignMembersControl;
					DesignMembersControlVM vm = view?.DataContext as DesignMembersControlVM;
					vm?.UpdateResultDesignMembers(this);
				}
			}
		}

		/// <summary>
		/// Called during the long calculation when the new progress is notified
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="statusWhenOccured"></param>
		/// <param name="status"></param>
		/// <param name="calculatedItem"></param>
		private void CalculationChanged(object sender, GALVENO.ServiceTypes.CalculationControl.CalculationStatus statusWhenOccured, GALVENO.ServiceTypes.CalculationControl.ICalculationStatus status, object calculatedItem)
		{
			// Callback je volan z pozadi, je treba zajistit ze operace s GUI bude vykonana na stejnem threadu,
			// na kterem byla vytvorena

			MainView.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
				{

					// Runs on the UI thread via BeginInvoke, so the handler returns at once and
					// the lambda runs later against the status object's current values. Both
					// Finished and WorkDone present results; only Finished also stores section
					// data and reports collected exceptions.
					if (status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Finished || status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.WorkDone)
					{
                        if (status.Status == CalculationStatus.Finished)
                        {
                            // Calculation was finished, percent = 1
                            // show results
                            if (Project.ResultPresentationSetting.SaveCssResults)
                            {
                                Project.SetDataSection();
                            }
                            else
                            {
                                Project.SetDataSectionOnlyResult();
							}

							// Calculation exceptions are aggregated and written only to debug
							// output; they are not shown to the user here.
							if (Project.ProjectResults.Exceptions.Count > 0)
							{
								Exception ex = new AggregateException(Project.ProjectResults.Exceptions.Values);
								System.Diagnostics.Debug.Write(ex.GetDescription());
							}
						}

                        // On "finished", "workDone" display the result tree and fill indata 
                        RefreshResultsListView();
          
						// It's time to present results in the with current user-selected view
						var view = calculatedItem as IResultCheckBase;
						// The calculated item may be a result or a presenter view model that wraps
						// one; the wrapped result wins, and if neither type matches, view is null
						// and PresentResult clears the results view's DataContext.
						var resultVMRequested = calculatedItem as ResultPresenterCRSVMBase;
						if (resultVMRequested != null)
						{
							view = resultVMRequested.Result;
                        }

						// Change state of the Methods ribbon
                        regionManager.Regions[RegionNames.Ribbon].Context = ControlerState;

                        // SelectedCheckSection is dereferenced without a null test, so a selected
                        // section is required when results arrive.
                        SelectedCheckSection.CalculationStatus = CalculationStatus.WorkDone;

                        // Results are shown in the ResultsView of the main region using the actual
                        // result combination returned by PresentSectionCheckCapacitty.
                        PresentResult(view, PresentSectionCheckCapacitty(), regionManager.Regions[RegionNames.MainRegion].GetView(ViewNames.ResultsView) as Control);
						
                        // Marks the end of the run for bindings on CurrentCalculationStatus; the
                        // status bar itself is cleared only in the block below.
                        CurrentCalculationStatus = ServiceTypes.CalculationControl.CalculationStatus.Finished;
					}
					else if (status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Canceled)
					{
						// none of messages will be shown because there is no other views registered for the messages region at that moment
						regionManager.Regions["MessagesRegion"].Add(status.StatusText, "OnlyTextView");

						// A canceled run is treated as finished for CurrentCalculationStatus.
						CurrentCalculationStatus = ServiceTypes.CalculationControl.CalculationStatus.Finished;
					}
					else if (status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Faulted)
					{
						// none of messages will be shown because there is no other views registered for the messages region at that moment
						regionManager.Regions["MessagesRegion"].Add(status.StatusText, "OnlyTextView");

						// A faulted run is also treated as finished for CurrentCalculationStatus.
						CurrentCalculationStatus = ServiceTypes.CalculationControl.CalculationStatus.Finished;
					}
					else if (status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Progress || status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.NoError)
					{
						// notification about calculation progress in percentage of all work done is notified at the same time with each exit from critical section
						statusWhenOccured = ServiceTypes.CalculationControl.CalculationStatus.Active;
					}
					else if (status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Error)
                    {
                        // An error only logs a warning; CurrentCalculationStatus stays unchanged.
                        LoggerService.Instance.LogWarning("Calculation error occurred.");
                    }

					// Vycisteni indikace, ze se necpoco pocita
					if (statusWhenOccured == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Finished
						|| status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Canceled
						|| status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Faulted)
					{
						// none of messages will be shown because there is no other views registered for the messages region at that moment
						regionManager.Regions["MessagesRegion"].Add(status.StatusText, "OnlyTextView");
						// The status bar is looked up again by region and view name because this
						// lambda has no reference from the start method.
						Control requiredViewStatusBar = regionManager.Regions[RegionNames.StatusBar].GetView(ViewNames.MainStatusBar) as Control;

                        TextBlock statusBarTxt = CommonUIHelper.FindChild<TextBlock>(requiredViewStatusBar, "statusBarTxt");
                        statusBarTxt.Text = Resources.Ready;
                        // The warning mark appears for Faulted, and for Error only when the event
                        // was raised with statusWhenOccured Finished, because otherwise this block
                        // is not entered.
                        if (status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Faulted || status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Error)
                        {
                            TextBlock instructionsLetter = CommonUIHelper.FindChild<TextBlock>(requiredViewStatusBar, "instructionsLetter");
                            instructionsLetter.Text = "❗";
                            instructionsLetter.ToolTip = Resources.ReportIssueToolTip;
                        }

						CalcProgressStatusItem progressBar = CommonUIHelper.FindChild<CalcProgressStatusItem>(requiredViewStatusBar, "CalcStatusBarItem");
                        // Detaching the status object stops the progress bar from following later
                        // runs until a new run assigns it again.
                        progressBar.ObservedCalculation = null;
					}
                }));
		}

		/// <summary>
		/// Handles notifications for document generation. It follows the same state handling as
		/// CalculationChanged but presents no results, and it sends every unlisted status,
		/// including Error, to the warning branch.
		/// </summary>
		private void DocumentChanged(object sender, GALVENO.ServiceTypes.CalculationControl.CalculationStatus statusWhenOccured, GALVENO.ServiceTypes.CalculationControl.ICalculationStatus status, object calculatedItem)
		{
			// Callback je volan z pozadi, je treba zajistit ze operace s GUI bude vykonana na stejnem threadu,
			// na kterem byla vytvorena

			MainView.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
			{

				// Both Finished and WorkDone end the document run for CurrentCalculationStatus.
				if (status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Finished || status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.WorkDone)
				{
					// Exceptions collected in project results are written only to debug output.
					if (Project.ProjectResults.Exceptions.Count > 0)
					{
						Exception ex = new AggregateException(Project.ProjectResults.Exceptions.Values);
						System.Diagnostics.Debug.Write(ex.GetDescription());
					}
				

                    // Marks the document run as finished for bindings on CurrentCalculationStatus.
                    CurrentCalculationStatus = ServiceTypes.CalculationControl.CalculationStatus.Finished;
				}
				else if (status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Canceled)
				{
                    // none of messages will be shown because there is no other views registered for the messages region at that moment
					regionManager.Regions["MessagesRegion"].Add(status.StatusText, "OnlyTextView");

                    // A canceled document run is treated as finished.
                    CurrentCalculationStatus = ServiceTypes.CalculationControl.CalculationStatus.Finished;
				}
				else if (status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Faulted)
				{
                    // none of messages will be shown because there is no other views registered for the messages region at that moment
					regionManager.Regions["MessagesRegion"].Add(status.StatusText, "OnlyTextView");

                    // A faulted document run is treated as finished.
                    CurrentCalculationStatus = ServiceTypes.CalculationControl.CalculationStatus.Finished;
				}
				else if (status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Progress || status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.NoError)
				{
					// notification about calculation progress in percentage of all work done is notified at the same time with each exit from critical section
					statusWhenOccured = ServiceTypes.CalculationControl.CalculationStatus.Active;
				}
                else
                {
                    // Any status not listed above, such as Error, only logs a warning.
                    LoggerService.Instance.LogWarning("Calculation error occurred.");
                }

				// Vycisteni indikace, ze se necpoco pocita
				if (statusWhenOccured == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Finished
					|| status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Canceled
					|| status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Faulted)
				{
                    // none of messages will be shown because there is no other views registered for the messages region at that moment
					regionManager.Regions["MessagesRegion"].Add(status.StatusText, "OnlyTextView");
					// Reached only for a Finished notification or a canceled or faulted status; it
					// resets the status text and detaches the progress bar.
					Control requiredViewStatusBar = regionManager.Regions[RegionNames.StatusBar].GetView(ViewNames.MainStatusBar) as Control;

					TextBlock statusBarTxt = CommonUIHelper.FindChild<TextBlock>(requiredViewStatusBar, "statusBarTxt");
					statusBarTxt.Text = Resources.Ready;
					// Only Faulted shows the warning mark here, unlike the calculation handler,
					// which also shows it for Error.
					if (status.Status == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Faulted)
					{
						TextBlock instructionsLetter = CommonUIHelper.FindChild<TextBlock>(requiredViewStatusBar, "instructionsLetter");
						instructionsLetter.Text = "❗";
						instructionsLetter.ToolTip = Resources.ReportIssueToolTip;
					}

					CalcProgressStatusItem progressBar = CommonUIHelper.FindChild<CalcProgressStatusItem>(requiredViewStatusBar, "CalcStatusBarItem");
					// Detaches the progress bar from the shared status object.
					progressBar.ObservedCalculation = null;
				}
			}));
		}

		#endregion

		#region Document generation

		/// <summary>
		/// Generate brief document
		/// </summary>
		/// <param name="sectionSelection"></param>
		/// <param name="all_Section"> true: brief doc must be generated for all elements from treeview </param>
		private void GenerateBriefDocument(IEnumerable<ISingleCheckSection> sectionSelection, bool all_Section)
		{
			// Activates the document view, orders the selection by the current order of the
			// section list view, and writes the brief HTML document synchronously on the calling
			// thread.
			object requiredViewObj = RegionManager.Regions["MainRegion"].GetView("DocumentView");
			RegionManager.Regions["MainRegion"].Activate(requiredViewObj);

			UserControl checksControl;
			checksControl = RegionManager.Regions["MainRegion"].GetView("SectionPresenter") as UserControl;

			var listView = checksControl.Content as SectionListView;
			// The default collection view reflects the list's current sorting and filtering, so
			// iterating it gives the order the user sees.
			ICollectionView items = CollectionViewSource.GetDefaultView(listView.ItemsSource);

			List<ISingleCheckSection> sortedSectionSelection = new List<ISingleCheckSection>();
			List<ISectionViewModel> sortedSectionViewModelSections = new List<ISectionViewModel>();

			foreach (object item in items)
			{
				// Every item is expected to be a SectionViewModel, because section.Section is
				// dereferenced below without a null test.
				SectionViewModel section = item as SectionViewModel;
				sortedSectionViewModelSections.Add(section);

				// Each list entry is compared with the whole selection, so a selection entry is
				// added once for each list row with the same Id, and entries missing from the list
				// are left out of the sorted list while still reaching the builder through
				// SelectedSection.
				foreach (ISingleCheckSection selectedSection in sectionSelection)
				{
					if (section.Section.Id == selectedSection.Id)
					{
						sortedSectionSelection.Add(selectedSection);
					}
				}
			}

			var prezentParam = new CalcProtocolBuilder.InputParam
			{
				Container = container,
				PresentationSetup = Project.ResultPresentationSetting,
				Project = Project,
				SectionModelFactory = ModelFactory,
				SelectedSection = sectionSelection,
				DocumentSetting = Project.ProjectDataConcrete.DocumentSetting,
				All_Section = all_Section,
				SectionsViewModel = SectionsViewModel,
				ControlerState = ControlerState,
				SortedSectionSelection = sortedSectionSelection,
				SortedSectionViewModelSections = sortedSectionViewModelSections
			};

			var sb = new StringBuilder();

			// Default document element
			StartGenerateHtmlDocument(sb, prezentParam);

			string pathOutDir = Project.GetOutputHtmlDirectory();

			// Generate brief doc
			if (!CalcProtocolBuilder.GenerateBriefDocument(prezentParam, sb, pathOutDir))
				return;

			// The finished HTML is handed to the document view together with the output directory
			// and the builder parameters.
			EndGenerateHtmlDocument(sb, requiredViewObj as PrideZa.WebBrowser.Html.HtmlControl, pathOutDir, prezentParam);
		}

		/// <summary>
		/// Generate detailed document of the elements from treeView
		/// </summary>
		/// <param name="sectionSelection"></param>
		/// <param name="all_Section"> true:detail doc must be generated for all elements from treeview </param>
		private void GenerateDocument(IEnumerable<ISingleCheckSection> sectionSelection, bool all_Section)
		{
			// must be moved before the generation!
			object requiredViewObj = RegionManager.Regions["MainRegion"].GetView("DocumentView");
			// Shows an empty page at once, then generates the detailed document on a background
			// task that reports progress through DocumentChanged.
			RegionManager.Regions["MainRegion"].Activate(requiredViewObj);

			var stringBuilder = new StringBuilder();

			// Default document element
			string pathOutDir = Project.GetOutputHtmlDirectory();

			// The builder is still empty here, so Rcs.html is written as an empty file and
			// displayed as a blank page until generation completes; File.CreateText overwrites any
			// existing file.
			string fileEmpty = pathOutDir + "\\Rcs.html";
			var streamWriter = File.CreateText(fileEmpty);
			streamWriter.Write(stringBuilder.ToString());
			streamWriter.Close();
			(requiredViewObj as PrideZa.WebBrowser.Html.HtmlControl).Navigate(fileEmpty);

			var calcStatus = this.lazycalcStatus.Value;
			calcStatus.Reset();

			// Progress total is the number of sections in the whole SectionsViewModel marked for
			// printing, not the size of the selection; for example, three printable sections out
			// of five give a total of 3.
			calcStatus.Total = this.SectionsViewModel.Count(c => c.Section.ReportSetting.Print);

			// This is the inverse wiring of the calculation runs: exactly one DocumentChanged
			// subscription remains.
			calcStatus.CalculationChanged -= CalculationChanged;
			calcStatus.CalculationChanged -= DocumentChanged;
			calcStatus.CalculationChanged += DocumentChanged;

			Control requiredViewStatusBar = RegionManager.Regions["StatusBarRegion"].GetView("MainStatusBar") as Control;
			CalcProgressStatusItem progressBar = CommonUIHelper.FindChild<CalcProgressStatusItem>(requiredViewStatusBar, "CalcStatusBarItem");
			progressBar.ObservedCalculation = calcStatus;
			TextBlock statusBarTxt = CommonUIHelper.FindChild<TextBlock>(requiredViewStatusBar, "statusBarTxt");
			statusBarTxt.Text = Resources.ReportGeneration;

			mainView.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Normal;

			CurrentCalculationStatus = ServiceTypes.CalculationControl.CalculationStatus.Active;

			// Detailed documents get a full garbage collection before and after generation, and
			// the out-of-memory handler also forces it.
			bool generateDetailed = ControlerState == ConcServicePresentStateEnum.DetailedDocument ||
									ControlerState == ConcServicePresentStateEnum.DetailedDocumentAll;

            if (generateDetailed)
            {
                // Collect, wait for finalizers, then collect again, so objects freed by finalizers
                // are also reclaimed.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }

			UserControl checksControl;
			checksControl = RegionManager.Regions["MainRegion"].GetView("SectionPresenter") as UserControl;

			var listView = checksControl.Content as SectionListView;
            ICollectionView items = CollectionViewSource.GetDefaultView(listView.ItemsSource);

            List<ISingleCheckSection> sortedSectionSelection = new List<ISingleCheckSection>();
            List<ISectionViewModel> sortedSectionViewModelSections = new List<ISectionViewModel>();
			foreach (object item in items)
			{
				// A non-ISectionViewModel item yields null here and then fails at section.Section
				// below.
				var section = item as ISectionViewModel;
				sortedSectionViewModelSections.Add(section);

				foreach (ISingleCheckSection selectedSection in sectionSelection)
				{
                    // Extreme-based selections are matched by the Id of their underlying section,
                    // other selections by their own Id; for example, an extreme entry of section 7
                    // is placed at the list position of section 7.
                    if (selectedSection is ISectionExtremeBase esbSection)
                    {
                        if (section.Section.Id == esbSection.Section.Id)
                            sortedSectionSelection.Add(selectedSection);
                    }
                    else
                    {
                        if (section.Section.Id == selectedSection.Id)
							sortedSectionSelection.Add(selectedSection);
                    }
                }
			}

			try
			{
				var protocolBuilder = new CalcProtocolBuilder.InputParam
				{
					Container = container,
					PresentationSetup = Project.ResultPresentationSetting,
					Project = Project,
					SectionModelFactory = modelFactory,
					SelectedSection = sectionSelection,
					DocumentSetting = Project.ProjectDataConcrete.DocumentSetting,
					All_Section = all_Section,
					SectionsViewModel = SectionsViewModel,
					ControlerState = ControlerState,
					ViewModelOperations = viewModelOperations,
					SortedSectionSelection = sortedSectionSelection,
					SortedSectionViewModelSections = sortedSectionViewModelSections
				};

                // The UI culture is captured on the calling thread and passed to the builder,
                // because the task runs on a thread-pool thread whose culture can differ.
                var cultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;

				// The default document head is written before the task starts; the background task
				// then appends to the same StringBuilder.
				StartGenerateHtmlDocument(stringBuilder, protocolBuilder);

				// The catch below covers only setup and task creation; exceptions thrown inside
				// the task reach the continuation instead.
				Task.Factory.StartNew(() => {
					// Generate detail doc
					CalcProtocolBuilder.GenerateDocument(protocolBuilder, stringBuilder, pathOutDir, calcStatus,
												DocumentChanged, cultureInfo);
					// The builder's status is marked Finished only after GenerateDocument returns
					// without throwing.
					protocolBuilder.CalculationStatus.Status = ServiceTypes.CalculationControl.CalculationStatus.Finished;
				}).ContinueWith(r =>
				{
					// A failure is logged and the shared status is marked Faulted.
					if (r.Exception != null)
					{
						string detail = r.Exception.GetDescription(10);
						container.Resolve<ILoggerFacade>().Log(detail, Category.Exception, Priority.High);
						calcStatus.Status = ServiceTypes.CalculationControl.CalculationStatus.Faulted;
					}
				});
			}
			catch (OutOfMemoryException)
			{
				MessageBox.Show(Resources.DocumentOutOfMemory);
				generateDetailed = true; // Not so nice but at least we call GC in finally
			}
			finally
			{
				// The finally block runs as soon as the task has been started, so for detailed
				// documents this collection can run while generation is still in progress.
				if (generateDetailed)
				{
					GC.Collect();
					GC.WaitForPendingFinalizers();
					GC.Collect();
				}
			}
		}

		/// <summary>
		/// The command parameter's string value selects print, preview, Save As, PDF or Word
		/// export; null or any other value opens print preview. A full garbage collection always
		/// runs afterwards.
		/// </summary>
		private void Print(object obj)
		{
			try
			{
				object requiredViewObj = regionManager.Regions["MainRegion"].GetView("DocumentView");
				regionManager.Regions["MainRegion"].Activate(requiredViewObj);

				// The DocumentView is expected to be an HtmlControl; any other type gives null and
				// the calls below throw.
				PrideZa.WebBrowser.Html.HtmlControl htmlControl = requiredViewObj as PrideZa.WebBrowser.Html.HtmlControl;

				if (obj != null && obj.ToString() == "Print")
					htmlControl.ShowPrintDialog();
                else if (obj != null && obj.ToString() == "Preview")
					htmlControl.ShowPrintPreviewDialog();
                else if (obj != null && obj.ToString() == "SaveAs")
					htmlControl.ShowSaveAsDialog(SharedAppData.SubApp);
                else if (obj != null && obj.ToString() == "SaveAsPdf")
					htmlControl.SaveAsPfd();
                else if (obj != null && obj.ToString() == "SaveAsDoc")
                {
                    // Word export uses the current URL when no separate export URL has been set.
                    if (htmlControl.UrlForExport == null)
                        htmlControl.UrlForExport = htmlControl.Url;
                    htmlControl.SaveAsWord();
                }
                else
					htmlControl.ShowPrintPreviewDialog();
			}
			catch (OutOfMemoryException)
			{
				MessageBox.Show(Resources.PrintDocumentOutOfmemory);
			}
			finally
			{
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
			}
		}

		/// <summary>
		/// The print command is always enabled.
		/// </summary>
		private bool CanPrint(object arg)
		{
			return true;
		}

		#endregion

        #region Enigineer's settings

        /// <summary>
        /// With "Setting", the state's recalculation is called with true only while
        /// RecalcForcesByUser is off. With "Recalculate", it is called with false whatever that
        /// setting is. Other parameters and other controller states do nothing.
        /// </summary>
        private void RecalcForcesByUser(object obj)
        {
            if (obj != null && obj.ToString() == "Setting")
            {
                switch (ControlerState)
                {
                    case ConcServicePresentStateEnum.SectionLoad:
                        if (!Project.ResultPresentationSetting.RecalcForcesByUser)
                            RecalculateDimForceTwoWaySlab(true);
                        break;
                    case ConcServicePresentStateEnum.ColumnLoads:
                        if (!Project.ResultPresentationSetting.RecalcForcesByUser)
                            RecalcSecondOrderEffectAfterChange(true);
                        break;
                    case ConcServicePresentStateEnum.ActionStages:
                        if (!Project.ResultPresentationSetting.RecalcForcesByUser)
                            RecalculateLongTermLosses(true);
                        break;
                }
            }
            else if (obj != null && obj.ToString() == "Recalculate")
            {
                switch (ControlerState)
                {
                    case ConcServicePresentStateEnum.SectionLoad:
                        RecalculateDimForceTwoWaySlab(false);
                        break;
                    case ConcServicePresentStateEnum.ColumnLoads:
                        RecalcSecondOrderEffectAfterChange(false);
                        break;
                    case ConcServicePresentStateEnum.ActionStages:
                        RecalculateLongTermLosses(false);
                        break;
                }
            }
        }

        /// <summary>
        /// The recalculation command is always enabled.
        /// </summary>
        private bool CanRecalcForcesByUser(object arg)
        {
            return true;
        }

        #endregion
        #region Open method

        /// <summary>
        /// Returns directory for the temp stuff
        /// </summary>
        /// <returns></returns>
        private string GetTmpDir()
		{
			// Creates a GUID-named folder under the system temp path on first use and caches it in
			// tmpPath, so later calls return the same directory.
			if (string.IsNullOrEmpty(tmpPath))
			{
				tmpPath = Path.Combine(Path.GetTempPath(), @"SyneLin", Guid.NewGuid().ToString());
				if (!Directory.Exists(tmpPath))
				{
					Directory.CreateDirectory(tmpPath);
				}
			}

			return tmpPath;
		}
		
		#endregion
	}
}
