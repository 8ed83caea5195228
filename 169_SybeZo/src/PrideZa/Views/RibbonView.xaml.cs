/*
 * Code-behind for the main ribbon: it opens and closes the backstage in response to aggregator
 * events, publishes the backstage open state, and on each tab change puts the selected tab's
 * toolbar and report views into their regions through the region manager. A view is registered
 * with its region only the first time its name is seen, tracked in a set kept for the life of the
 * control; later selections only navigate.
 */
using GALVENO.UI.Common.Dialogs;
using GALVENO.UI.Common.Events;
using PrideZa.Diagnostics;
using PrideZa.ViewModels;
using PrideZa.Views.Ribbon;
using Prism.Events;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;


namespace PrideZa.Views
{
	/// <summary>
	/// Interaction logic for RibbonView.xaml
	/// </summary>
	public partial class RibbonView : UserControl
	{
		private readonly IEventAggregator eventAggregator;
		private readonly IRegionManager regionManager;
		/// <summary>
		/// Holds toolbar and report names together, so a name already seen as one kind is not
		/// registered again as the other.
		/// </summary>
		private readonly HashSet<string> registeredRibbonViewNames = new HashSet<string>();

		private IIdeaLogger ideaLogger = NLogLogger.GetLogger<RibbonView>();

		public RibbonView(IEventAggregator ea, IRegionManager rm, IFileFolderDialogService dialogService)
		{
			this.InitializeComponent();

			eventAggregator = ea;
			regionManager = rm;

			backstage.SetEventAggregator(eventAggregator);
			backstage.SetFileFolderDialogService(dialogService);
			// Both handlers run on the UI thread because they change ribbon properties; the close
			// event only clears IsBackstageOpen.
			eventAggregator.GetEvent<CloseBackstageEvent>()
				.Subscribe(() => { ribbonView.IsBackstageOpen = false; }, ThreadOption.UIThread);
			eventAggregator.GetEvent<OpenBackstageEvent>()
				.Subscribe(OpenBackstage, ThreadOption.UIThread);
		}

		/// <summary>
		/// The view model's page is set before the backstage opens, and the matching backstage item
		/// is selected afterwards.
		/// </summary>
		private void OpenBackstage(BackstagePage page)
		{
			if (this.DataContext is RibbonViewModel vm)
				vm.BackstagePage = page;
			this.ribbonView.IsBackstageOpen = true;
			backstage.SelectPage(page);
		}

		/// <summary>
		/// Every state change is published, open or closed, but only opening is logged; any
		/// exception is logged and then rethrown.
		/// </summary>
		private void OnApplicationMenuOpenStateChanged(object sender, RadRoutedEventArgs e)
		{
			try
			{
				RadRibbonView radView = sender as RadRibbonView;
				if (radView.IsBackstageOpen)
				{
					ideaLogger?.Info(LogMessages.BackstageWasOpened);
				}

				eventAggregator?.GetEvent<BackstageOpenStateChangedEvent>()
					.Publish(radView.IsBackstageOpen);

				e.Handled = true;
			}
			catch (Exception ex)
			{
				ideaLogger?.Error(LogMessages.OnApplicationMenuOpenStateChanged, ex);
				throw;
			}
		}

		private void OnRibbonTabSelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
		{
			try
			{
				// Only the first added item is used, and only when it is an IRibbonTab; any other
				// selection does nothing.
				if (e.AddedItems.Count > 0)
				{
					if (e.AddedItems[0] is IRibbonTab curTab)
					{
						ideaLogger?.Info(LogMessages.TabWasOpened(((RadRibbonTab)e.AddedItems[0]).Header));

						if (!string.IsNullOrEmpty(curTab.ToolBarName))
						{
							if (curTab.ToolBarInstanceType != null)
							{
								// The toolbar view is registered once per name, so repeated tab
								// switches do not register it again.
								if (registeredRibbonViewNames.Add(curTab.ToolBarName))
									regionManager.RegisterViewWithRegion(ResourcesKeys.RibbonService, curTab.ToolBarInstanceType);
							}
							// Navigation is requested by name even when the tab gives no view
							// type, and subscribers receive that type's full name or null.
							regionManager.RequestNavigate(ResourcesKeys.RibbonService, curTab.ToolBarName);

							eventAggregator?.GetEvent<RibbonSelectionChangedEvent>()
							   .Publish(curTab.ToolBarInstanceType?.FullName);
						}

						if (!string.IsNullOrEmpty(curTab.ReportName))
						{
							if (curTab.ReportInstanceType != null)
							{
								if (registeredRibbonViewNames.Add(curTab.ReportName))
									regionManager.RegisterViewWithRegion(ResourcesKeys.ReportService, curTab.ReportInstanceType);
							}
							// Report views follow the same rule in the report region: register
							// once per name, then navigate on every selection.
							regionManager.RequestNavigate(ResourcesKeys.ReportService, curTab.ReportName);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ideaLogger?.Error(LogMessages.OnRibbonTabSelectionChanged, ex);
				throw;
			}
		}
	}
}
