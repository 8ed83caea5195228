/*
 * Hosts the ribbon backstage. It switches to the Open page on request and keeps Escape from
 * reaching the base handler while no project is open. It also fills the About, Preferences and
 * Units items with views, either from the Unity container or from this control's resources.
 * SetEventAggregator and SetFileFolderDialogService must be called before Preferences or Units is
 * clicked, otherwise those views receive null for the aggregator and dialog service.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using GALVENO.UI.Common.Dialogs;
using PrideZa.SMember.Model;
using PrideZa.SMember.ViewModels;
using PrideZa.Public;
using SyneLin.WsBase;
using SyneLin.WsBase.Settings;
using Prism.Events;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using Unity;
using ConModeler.Main.View;

namespace PrideZa.SMember.Views.Ribbon
{
    public partial class BackstageView : RadRibbonBackstage
    {
        #region private fields

        /// <summary>
        /// Stays null until SetFileFolderDialogService is called, and each new PreferencesVM gets
        /// the value held at click time.
        /// </summary>
        private IFileFolderDialogService dialogService;
        /// <summary>
        /// Stays null until SetEventAggregator is called, and it is handed to both the preferences
        /// view model and the units view.
        /// </summary>
        private IEventAggregator eventAggregator;

        #endregion

        #region ctor

        public BackstageView()
        {
            InitializeComponent();
        }

        #endregion ctor

        #region internal methods

        /// <summary>
        /// Only the Open page is acted on, so any other page value leaves the current selection
        /// unchanged.
        /// </summary>
        internal void SelectPage(GALVENO.UI.Common.Events.BackstagePage page)
        {
            if (page == GALVENO.UI.Common.Events.BackstagePage.Open)
            {
                openItem.IsSelected = true;
            }
        }

        internal void SetEventAggregator(IEventAggregator ea)
        {
            this.eventAggregator = ea;
        }

        internal void SetFileFolderDialogService(IFileFolderDialogService ds)
        {
            this.dialogService = ds;
        }

        #endregion internal methods

        #region Handle key

        /// <summary>
        /// Escape stops here only when the DataContext is a RibbonViewModel whose project is not
        /// open. Every other key, and any other DataContext, goes to the base handling.
        /// </summary>
        protected override void HandleKey(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (this.DataContext is RibbonViewModel ribbonViewModel)
                {
                    if (!ribbonViewModel.Project.IsOpen)
                        return;
                }
            }
            base.HandleKey(e);
        }

        #endregion

        #region event handlers

        private void OnAboutClick(object sender, RoutedEventArgs e)
        {
            // Stays null if the container is missing, the view is not registered or resolving it
            // returns null, and that triggers the resource fallback below.
            UserControl uc = null;

            // Get the about view from the Unity container:
            if (UnityContainerProvider.Container is not { } unityContainer || !unityContainer.IsRegistered<UserControl>(CI.Common.GuiConsts.Id.AboutView) ||
                (uc = UnityContainerProvider.Container.Resolve<UserControl>(CI.Common.GuiConsts.Id.AboutView)) == null)
            {
                // The fallback takes the AboutView from resources and stamps it with the
                // application name and the version of the executing assembly.
                var v = this.Resources[CI.Common.GuiConsts.Id.AboutView]
                as AboutView;
                v.ProductName = PrideZa.SMember.Properties.Resources.ApplicationName;
                v.Version = Assembly.GetExecutingAssembly().GetName().Version;
                uc = v;
            }

            // The about view is shown inside the clicked item, which is made selectable and
            // selected and is set so the click does not close the backstage.
            if (sender is RadRibbonBackstageItem item)
            {
                item.CloseOnClick = false;
                item.IsSelectable = true;
                item.IsSelected = true;
                item.Content = uc;
            }

            e.Handled = true;
        }

        private void OnPreferencesClick(object sender, RoutedEventArgs e)
        {
            SyneLin.Models.Materials.WsMatLibraries.EnsureLoaded();

            var v = this.Resources[CI.Common.GuiConsts.Id.PreferencesView]
            as PreferencesView;
            // A fresh view model with the SMember palette profile is built on every click, while
            // the view itself is the same resource instance each time.
            v.DataContext = new PreferencesVM(eventAggregator, PaletteSettingVM.PaletteProfile.SMember, dialogService);

            var item = sender as RadRibbonBackstageItem;
            BackstageItemHelper.ShowContent(item, v, PrideZa.SMember.Properties.Resources.PreferencesHeader, true);

            e.Handled = true;
        }

        private void OnUnitsClick(object sender, RoutedEventArgs e)
        {
            this.ShowUnitsInternal(sender as RadRibbonBackstageItem);
            e.Handled = true;
        }

        private void ShowUnitsInternal(RadRibbonBackstageItem bi)
        {
            SyneLin.Models.Materials.WsMatLibraries.EnsureLoaded();

            // The same resource instance is reused, and Init runs again on each call with the
            // aggregator and the current units model type.
            var p = this.Resources[CI.Common.GuiConsts.Id.DisplayUnitsView]
            as WsUnitsView;
            p.Init(eventAggregator, SMemberUnitsHelper.GetUnitsModelType());

            BackstageItemHelper.ShowContent(bi, p, PrideZa.SMember.Properties.Resources.UnitsSettings, true);
        }

        #endregion event handlers
    }
}
