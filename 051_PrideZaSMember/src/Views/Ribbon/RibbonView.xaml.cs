/*
 * Code-behind for the ribbon that ties tab selection and backstage state to Prism regions and
 * aggregated events. The constructor gives the backstage the aggregator and dialog service. It
 * then subscribes on the UI thread to events that close the backstage, open it on a given page,
 * and select a tab by index. Selecting a tab registers its content and properties views with their
 * regions on first use, navigates both regions, and publishes which floating windows the tab
 * shows. A change in the application menu's open state is published as the backstage open state.
 */
namespace PrideZa.SMember.Views.Ribbon;

using System;
using System.Collections.Generic;
using GALVENO.UI.Common.Dialogs;
using GALVENO.UI.Common.Events;
using PrideZa.SMember.ViewModels.Events;
using Prism.Events;
using Prism.Regions;
using Telerik.Windows;
using Telerik.Windows.Controls;

/// <summary>
/// The main ribbon view.
/// </summary>
public partial class RibbonView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonView"/> class.
    /// </summary>
    /// <param name="ea">Event aggregator.</param>
    /// <param name="rm">Region manager.</param>
    /// <param name="dialogService">Dialog service.</param>
    public RibbonView(IEventAggregator ea, IRegionManager rm, IFileFolderDialogService dialogService)
    {
        this.InitializeComponent();

        this.eventAggregator = ea;
        this.regionManager = rm;

        // The backstage is set up only after InitializeComponent has created it.
        this.backstage.EventAggregator = this.eventAggregator;
        this.backstage.DialogService = dialogService;

        this.eventAggregator.GetEvent<CloseBackstageEvent>().Subscribe(
            () => this.ribbonView.IsBackstageOpen = false,
            ThreadOption.UIThread);

        // IsBackstageOpen is set before the requested page is shown.
        var openToken = this.eventAggregator.GetEvent<OpenBackstageEvent>().Subscribe(
            page =>
            {
                this.ribbonView.IsBackstageOpen = true;
                this.backstage.ShowPage(page);
            },
            ThreadOption.UIThread);

        var setTabToken = this.eventAggregator.GetEvent<SetSelectedTabIndexEvent>().Subscribe(
            this.SetSelectedTabIndex, ThreadOption.UIThread);
    }

    private readonly IEventAggregator eventAggregator;
    private readonly IRegionManager regionManager;
    /// <summary>
    /// Names of views already registered with a region. HashSet.Add returns false for a repeat, and
    /// one set serves both regions, so each name leads to at most one registration in total.
    /// </summary>
    private readonly HashSet<string> registeredRibbonViewNames = new HashSet<string>();

    private void OnApplicationMenuOpenStateChanged(object sender, RadRoutedEventArgs e)
    {
        var ribbonView = sender as RadRibbonView;
        // Publishes the current open state; ContentView hides the scene and floating windows while
        // the backstage is open.
        this.eventAggregator?.GetEvent<BackstageOpenStateChangedEvent>()
            .Publish(ribbonView.IsBackstageOpen);
        // Marked handled so the routed event goes no further.
        e.Handled = true;
    }

    private void OnRibbonTabSelectionChanged(object sender, RadSelectionChangedEventArgs e)
    {
        // A change that only removes items has no added items and is ignored; only the first added
        // item is used.
        if (e.AddedItems.Count <= 0) return;

        if (e.AddedItems[0] is not IRibbonTab selectedTab)
            return;

        if (!string.IsNullOrEmpty(selectedTab.ContentViewName) && this.regionManager is not null)
        {
            if (selectedTab.ContentViewType != null)
            {
                // A view is registered with the content region once per view name. Navigation
                // then always goes to the region key, not to that name.
                if (this.registeredRibbonViewNames.Add(selectedTab.ContentViewName))
                    this.regionManager.RegisterViewWithRegion(Page.UpdateDirectory(3253), selectedTab.ContentViewType);
            }
            this.regionManager.Regions[Page.UpdateDirectory(3253)].RequestNavigate(selectedTab.ContentViewName);
            this.eventAggregator?.GetEvent<RibbonSelectionChangedEvent>().Publish(selectedTab.ContentViewType?.Name);
        }

        // The properties view follows the same register-once-then-navigate steps in its own
        // region.
        if (!string.IsNullOrEmpty(selectedTab.PropertiesViewName) && this.regionManager is not null)
        {
            if (selectedTab.PropertiesViewType != null)
            {
                if (this.registeredRibbonViewNames.Add(selectedTab.PropertiesViewName))
                    this.regionManager.RegisterViewWithRegion(Page.UpdateDirectory(3232), selectedTab.PropertiesViewType);
            }
            this.regionManager.Regions[Page.UpdateDirectory(3232)].RequestNavigate(selectedTab.PropertiesViewName);
        }

        // Keys 0, 1 and 2 are cast back to FloatingWindow by ContentView, so they must match the
        // enum values of the windows it holds.
        SetFloatingWindowVisibility window = new SetFloatingWindowVisibility();
        window.Add(0, selectedTab.ShowModelItems);
        window.Add(1, selectedTab.ShowProjectInfo);
        window.Add(2, selectedTab.ShowResultsColorSpectrum);
        this.eventAggregator?.GetEvent<SetFloatingWindowVisibilityEvent>().Publish(window);
    }

    private void SetSelectedTabIndex(int index)
    {
        // An index that is out of range is ignored, for example 5 on a ribbon with 3 tabs, and the
        // current index is not reassigned.
        if (index != this.ribbonView.SelectedIndex)
        {
            if (index >= 0 && index < this.ribbonView.Items.Count)
                this.ribbonView.SelectedIndex = index;
        }
    }
}
