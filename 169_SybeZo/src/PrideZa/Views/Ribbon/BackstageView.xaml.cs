/*
 * Code-behind for the ribbon backstage: it selects the Open or New page on request, keeps Escape
 * from acting while no project is open, and fills backstage items with the About, Settings and
 * Units views when they are clicked. The event aggregator and file/folder dialog service are set
 * through setters after construction and passed on to the Settings and Units views, so those
 * setters must run before either item is clicked.
 */
using GALVENO.UI.Common.Dialogs;
using GALVENO.UI.Common.Events;
using SyneLin.Controls;
using SyneLin.WsBase;
using SyneLin.WsBase.Settings;
using PrideZa.Diagnostics;
using PrideZa.MainAppResources.Language;
using PrideZa.RibbonResources;
using PrideZa.ViewModels;
using Prism.Events;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Unity;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for BackstageView.xaml
	/// </summary>
	public partial class BackstageView : RadRibbonBackstage
	{
		/// <summary>
		/// Set by SetFileFolderDialogService and given to each new SettingsViewModel; it stays null
		/// until that setter runs.
		/// </summary>
		private IFileFolderDialogService dialogService;
		private IEventAggregator eventAggregator;

		public BackstageView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Any page other than Open or New leaves the current selection as it is.
		/// </summary>
		internal void SelectPage(BackstagePage page)
		{
			switch (page)
			{
				case BackstagePage.Open:
					openItem.IsSelected = true;
					break;
				case BackstagePage.New:
					newItem.IsSelected = true;
					break;
			}
		}

		internal void SetEventAggregator(IEventAggregator ea)
		{
			eventAggregator = ea;
		}

		internal void SetFileFolderDialogService(IFileFolderDialogService ds)
		{
			dialogService = ds;
		}

		/// <summary>
		/// Escape does not reach the base handling while the bound RibbonViewModel reports no
		/// opened project; any other key, or a data context that is not a RibbonViewModel, goes to
		/// the base handler.
		/// </summary>
		protected override void HandleKey(KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				if (this.DataContext is RibbonViewModel vm)
					if (!vm.Project.IsOpened)
						return;
			}

			base.HandleKey(e);
		}

		private void OnAboutClick(object sender, RoutedEventArgs e)
		{
			UserControl view = null;
			IUnityContainer container = ApplicationContainer.Container;

			// A view registered in the container under the AboutView key is preferred; with no
			// container, no registration or a null result, the view comes from the window's
			// resources with a new view model and this assembly's version.
			if (container == null || !container.IsRegistered<UserControl>(ResourcesKeys.AboutView) ||
				(view = container.Resolve<UserControl>(ResourcesKeys.AboutView)) == null)
			{
				// Create AboutView
				AboutView av = Window.GetWindow(this).FindResource(ResourcesKeys.AboutView) as AboutView;

				// Set context
				av.Context = new AboutViewModel();
				av.Version = Assembly.GetExecutingAssembly().GetName().Version;
				view = av;
			}

			if (sender is RadRibbonBackstageItem item)
			{
				// The item is kept open, made selectable and selected, so the click shows the
				// About panel inside the backstage instead of closing it.
				item.CloseOnClick = false;
				item.IsSelectable = true;
				item.IsSelected = true;

				HeaderedPanel panel = new HeaderedPanel();
				panel.Content = view;
				panel.Header = AppResources.About;
				item.Content = panel;
			}

			e.Handled = true;
		}

		private void OnSettingsClick(object sender, RoutedEventArgs e)
		{
			// Any open settings view is closed first, and a new SettingsViewModel is built on
			// every click from the stored services.
			RibbonArea.UnselectAndCloseSettingsView();

			SettingsView view = Window.GetWindow(this).FindResource(ResourcesKeys.SettingsView) as SettingsView;
			SettingsViewModel vm = new SettingsViewModel(eventAggregator, dialogService);
			view.Context = vm;

			BackstageItemHelper.ShowView(sender as RadRibbonBackstageItem, view, AppResources.Settings, true);

			e.Handled = true;
		}

		private void OnPreferencesClick(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
		}

		private void OnUnitsClick(object sender, RoutedEventArgs e)
		{
			ShowUnitsInternal(sender as RadRibbonBackstageItem);

			e.Handled = true;
		}

		private void ShowUnitsInternal(RadRibbonBackstageItem bi)
		{
			RibbonArea.UnselectAndCloseSettingsView();

			WsUnitsView view = Window.GetWindow(this).FindResource(ResourcesKeys.UnitsView) as WsUnitsView;
			// Uses the same close-first step as Settings and binds the units view to the current
			// units settings.
			view.Initialize(eventAggregator, UnitsSettingsProvider.Current);
			BackstageItemHelper.ShowView(bi, view, AppResources.Units, true);
		}
	}
}
