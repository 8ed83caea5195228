/*
 * Code-behind for the ribbon backstage menu: it selects a page on request and fills backstage
 * items with the About, Settings and Units panels when their click handlers run. The event
 * aggregator and file/folder dialog service come in through the two setter methods and must be set
 * before Settings or Units is clicked, because those handlers pass the stored values into the view
 * models they build. Escape is swallowed while the ribbon view model has no general model loaded.
 */
namespace PrideZa.Views.Ribbon
{
    using System.Windows.Input;
    using Telerik.Windows.Controls;
    using Prism.Events;
    using SyneLin.WsBase;
    using PrideZa.ViewModels;
    using SyneLin.WsBase.Settings;
    using Unity;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using GALVENO.UI.Common.Dialogs;
    using GALVENO.UI.Common.Events;
    using SyneLin.Controls;
    using PrideZa.Plugin;
    using PrideZa.Utils;
    using CI.GraphicModel;

    /// <summary>
    /// Interaction logic for BackstageView.xaml
    /// </summary>
    public partial class BackstageView : Telerik.Windows.Controls.RadRibbonBackstage
    {
        /// <summary>
        /// Set by SetFileFolderDialogService and passed to ApplicationSettings each time the
        /// Settings panel opens.
        /// </summary>
        IFileFolderDialogService dialogService;
        IEventAggregator eventAggregator;

        public BackstageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Marks the matching backstage item as selected; any value other than OpenPage or NewPage
        /// leaves the selection as it is.
        /// </summary>
        internal void SelectPage(BackstagePage page)
        {
            switch (page)
            {
                case BackstagePage.OpenPage:
                    this.openItem.IsSelected = true;
                    break;
                case BackstagePage.NewPage:
                    this.newItem.IsSelected = true;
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

        protected override void HandleKey(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape skips the base handler only when the DataContext is a RibbonViewModel
                // whose GeneralModel is null; other keys, or Escape with a model loaded or another
                // DataContext, go to the base handling.
                if (this.DataContext is RibbonViewModel rbvm)
                {
                    if (rbvm.GeneralModel == null)
                    {
                        return;
                    }
                }
            }
            base.HandleKey(e);
        }

        /// <summary>
        /// Uses an AboutView registered in the container under the name AboutView if there is one;
        /// otherwise it takes the instance from this control's resources and gives it the licence
        /// context and add-in info first.
        /// </summary>
        void OnAboutClick(object sender, RoutedEventArgs e)
        {
            UserControl aboutV = null;
            if (WindowManager.Current.Container != null && WindowManager.Current.Container.IsRegistered<UserControl>("AboutView"))
            {
                aboutV = WindowManager.Current.Container.Resolve<UserControl>("AboutView");
            }

            if (aboutV == null)
            {
                var ret = this.Resources["AboutView"] as AboutView;
                ret.CodeProvider = WindowManager.Current.LicenceContext;
                ret.SetAddInInfo(PluginFactory.Instance.CreateAddInInfo());
                aboutV = ret;
            }

            // The clicked item stays open and selected, and its content becomes a HeaderedPanel
            // that wraps the about view and carries the window context.
            if (sender is RadRibbonBackstageItem bi1)
            {              
                bi1.CloseOnClick = false;
                bi1.IsSelectable = true;
                bi1.IsSelected = true;
                var bi = new HeaderedPanel();
                bi.Content = aboutV;
                bi.Context = WindowManager.Current.WindowContext;
                bi1.Content = bi;
            }

            e.Handled = true;
        }

        void OnSettingsClick(object sender, RoutedEventArgs e)
        {
            var userFilesDirectory = WindowManager.Current.UserFilesPath.Directory;
            var av = this.Resources["SettingsView"] as SettingsView;

            // A new SettingsViewModel is built on every click, while the view itself is the same
            // resource instance each time.
            av.DataContext = new SettingsViewModel(new ApplicationSettings(eventAggregator, dialogService));

            (sender as RadRibbonBackstageItem).ShowActivity(av, null, true);

            e.Handled = true;
        }

        void OnPreferencesClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
        }

        void OnUnitsClick(object sender, RoutedEventArgs e)
        {         
            ShowUnitsInternal(sender as RadRibbonBackstageItem);

            e.Handled = true;
        }

        /// <summary>
        /// Reuses the Units view from resources, gives it a new WsUnitsViewModel and the licence
        /// context on each call, then shows it as the item's activity.
        /// </summary>
        private void ShowUnitsInternal(RadRibbonBackstageItem bi)
        {
            var userFilesDirectory = WindowManager.Current.UserFilesPath.Directory;
            var av = this.Resources["Units"] as WsUnitsView;

            av.DataContext =  new WsUnitsViewModel(eventAggregator);
            av.CodeProvider = WindowManager.Current.LicenceContext;

            bi.ShowActivity(av, null, true);
        }

    }
    
}
