/*
 * Code-behind for the ribbon, which links ribbon UI events to the Prism event aggregator and
 * region manager. Backstage open and close events arriving on the UI thread drive the application
 * menu. When the menu opens or closes, the new state is published. Selecting a tab registers that
 * tab's views in three task-pane regions, each at most once per name. It then navigates those
 * regions and asks the layout to show or hide the task panes. Errors in the handlers are logged
 * and rethrown.
 */
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Helpers;
using PrideZa.Plugin;
using PrideZa.Views.Ribbon;
using Prism.Regions;
using PrideZa.ViewModels;
using GALVENO.UI.Common.Infrastructure.WebBrowser.Helpers.Messengers;
using PrideZa.Diagnostics;
using PrideZa.Plugin.Regions;
using GALVENO.UI.Common.Dialogs;
using CI.DataModel;
using SyneLin.PlugIn.Framework;

namespace PrideZa.Views
{
    /// <summary>
    /// Interaction logic for RibbonView.xaml
    /// </summary>
    public partial class RibbonView : UserControl
    {
        private readonly IEventAggregator eventAggregator;

        private readonly IRegionManager regionManager;
        private readonly IFrameworkLayout _layout;
        /// <summary>
        /// Holds view names already registered, so re-selecting a tab navigates without registering
        /// the same view again; the set is shared across all three regions.
        /// </summary>
        private readonly HashSet<string> registeredRibbonViewNames = new HashSet<string>();

        public RibbonView(IEventAggregator ea, IRegionManager rm, IFrameworkLayout layout, IFileFolderDialogService dialogService)
        {        
            InitializeComponent();
            this.eventAggregator = ea;
            regionManager = rm;
            _layout = layout;
     
            // The backstage receives the aggregator and dialog service before the subscriptions,
            // so it is ready when the first open event arrives.
            backstage.SetEventAggregator(this.eventAggregator);
            backstage.SetDialogService(dialogService);

            this.eventAggregator.GetEvent<CloseBackstageEvent>().Subscribe(OnCloseBackStageEvent, ThreadOption.UIThread);
            this.eventAggregator.GetEvent<OpenBackstageEvent>().Subscribe(OnOpenBackStageEvent, ThreadOption.UIThread);
        }

        void OnCloseBackStageEvent()
        {
            this.ribbonView.IsApplicationMenuOpen = false;
        }

        void OnOpenBackStageEvent(BackstagePage page)
        {
            var viewModel = this.DataContext as RibbonViewModel;
            if (viewModel != null)
            {
                // The calculation memo is loaded for the requested page before the menu opens and
                // the page is shown.
                viewModel.LoadCalculationMemo(page);
            }
            this.ribbonView.IsApplicationMenuOpen = true;
            this.backstage.OpenPage(page);
        }

        private static readonly IIdeaLogger ideaLogger = PrideZa.Plugin.PluginLogger.CreateLogger("PrideZa.Views.RibbonView", LoggerCreationOptions.Default);

        private void OnApplicationMenuOpenStateChanged(object sender, RadRoutedEventArgs e)
        {
            try
            {
                RadRibbonView ribbonView = sender as RadRibbonView;
                // Only opening is logged, but the open state is published for both opening and
                // closing.
                if (RadRibbonView.GetIsApplicationMenuOpen(ribbonView))
                {
                    ideaLogger.Verbose($"Appbuilder ribbon menu ApplicationMenu opened.");
                }

                var ea = this.eventAggregator;
                if (ea != null)
                {
                    ea.GetEvent<BackstageOpenStateChangedEvent>().Publish(RadRibbonView.GetIsApplicationMenuOpen(ribbonView));
                }

                // The event is marked handled so it does not bubble further.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                ideaLogger.Error($"ERROR in Appbuilder ribbon OnApplicationMenuOpenStateChanged.", ex);
                throw;
            }
        }


        void OnRibbonTabSelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            try
            {
                // Only the first added item is used; a selection with no added items does nothing.
                if (e.AddedItems.Count > 0)
                {
                    var tab = e.AddedItems[0] as Ribbon.IRibbonTab;

                    if (tab != null)
                    {
                        ideaLogger.Verbose($"Appbuilder ribbon menu tab {(e.AddedItems[0] as RadRibbonTab).Header} selected.");

                        if (!string.IsNullOrEmpty(tab.GetRibbonViewName()))
                        {
                            if (tab.GetRibbonViewType() != null)
                            {
                                // HashSet.Add returns false for a name already present, so
                                // RegisterViewWithRegion runs only on the first selection of that
                                // name.
                                if (registeredRibbonViewNames.Add(tab.GetRibbonViewName()))
                                {
                                    regionManager.RegisterViewWithRegion(RegionNames.TaskPaneFormContentRegion, tab.GetRibbonViewType());
                                }
                            }
                            // Navigation is requested even when the tab gives no view type, in
                            // which case nothing was registered here.
                            regionManager.RequestNavigate(RegionNames.TaskPaneFormContentRegion, tab.GetRibbonViewName());

                            // Publishes the view type's name, or null when the tab has no view
                            // type.
                            this.eventAggregator?.GetEvent<RibbonSelectionChangedEvent>().Publish(
                                                        tab.GetRibbonViewType()?.ToString());
                        }

                        if (!string.IsNullOrEmpty(tab.GetRibbonContextViewName()))
                        {
                            if (tab.GetRibbonContextViewType() != null)
                            {
                                if (registeredRibbonViewNames.Add(tab.GetRibbonContextViewName()))
                                {
                                    regionManager.RegisterViewWithRegion(RegionNames.TaskPaneContentRegion, tab.GetRibbonContextViewType());
                                }
                            }
                            ((IFrameworkLayout) _layout).ShowTaskPaneVisibilityChangedRequest(false);
                            // With a context view name, the layout is sent false before
                            // navigating; without one, it is sent true.
                            regionManager.RequestNavigate(RegionNames.TaskPaneContentRegion, tab.GetRibbonContextViewName());
                        }
                        else
                        {
                            ((IFrameworkLayout) _layout).ShowTaskPaneVisibilityChangedRequest(true);
                        }

                        if (!string.IsNullOrEmpty(tab.GetBreezewayViewName()))
                        {
                            // Type check and registration are combined here, so the name enters
                            // the set only when a type exists.
                            if (tab.GetBreezewayViewType() != null && registeredRibbonViewNames.Add(tab.GetBreezewayViewName()))
                            {
                                regionManager.RegisterViewWithRegion(RegionNames.CTaskPaneFormContentRegion, tab.GetBreezewayViewType());
                            }
                            ((IFrameworkLayout) _layout).ShowCheckbotTaskPaneVisibilityChangedRequest(false);
                            regionManager.RequestNavigate(RegionNames.CTaskPaneFormContentRegion, tab.GetBreezewayViewName());
                        }
                        else
                        {
                            ((IFrameworkLayout) _layout).ShowCheckbotTaskPaneVisibilityChangedRequest(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ideaLogger.Error($"ERROR in Appbuilder ribbon OnRibbonTabSelectionChanged.", ex);
                throw;
            }
        }
    }
}
