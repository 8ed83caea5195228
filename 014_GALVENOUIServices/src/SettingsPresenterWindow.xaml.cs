/*
 * Shows every settings item that has a registered page, lets the user move between pages in a
 * list, and applies or discards all pages together. The constructor builds Pages from the settings
 * and the Unity container before the XAML loads. OK commits every page and closes only if all
 * succeed, and Cancel calls Cancel on every page. The Default, Save and Load buttons act on the
 * selected page only. Both OK and Cancel store the selected index back into the settings.
 */
namespace GALVENO.UI.Services {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Unity;
    using CI.Common;
    using CI.DataModel;
    using GALVENO.ServiceTypes;
    using GALVENO.UI.Common.Controls;
    
    
    /// <summary>
    /// Wrapper for a page of application settings. Use a param list to control
    /// the presentation of a page. If you press Ok and Cancel all changes will
    /// be apply or rejected respectively.
    /// The pages are embedded into a listview.
    /// </summary>
    public partial class SettingsPresenterWindow : Window, IComponentConnector {
        /// Conctructor
        public SettingsPresenterWindow(IContainerStorage contStorage, IUnityContainer unityCont, ISettings settings, ILimitValueProvider limitValueProvider, Window owner = null) {
            this.contStorage = contStorage;
            this.unityCont = unityCont;
            this.limitValueProvider = limitValueProvider;
            this.settings = settings;
            // Pages and SelectedIndex are filled before InitializeComponent, so they already hold
            // values when the XAML is loaded.
            this.CreatePages(settings);
            this.SelectedIndex = settings.LastSelectedIndex;
            this.InitializeComponent();
            // Keeps the window 50 units shorter than the screen's work area.
            this.MaxHeight = System.Windows.SystemParameters.WorkArea.Height - 50;
        }
        
        public List<SettingsPagePresenter> Pages {
            get;
            private set;
        }

        public int SelectedIndex { get; set; }
        
        /// <summary>
        /// Fill a page list
        /// </summary>
        protected virtual void CreatePages(ISettings settings) {
            this.Pages = new List<SettingsPagePresenter>(settings.Items.Count());
            foreach (ISettingsData settingData in settings.Items) {
                // Pages are looked up by a named registration equal to the settings data's type
                // name; an item without one gets no page, so Pages can be shorter than Items.
                if (unityCont.IsRegistered<SettingsPagePresenter>(settingData.GetType().ToString())) {
                    SettingsPagePresenter page = unityCont.Resolve<SettingsPagePresenter>(settingData.GetType().ToString());
                    page.ContainerStorage = contStorage;
                    page.LimitValueProvider = limitValueProvider;
                    page.UnityCont = unityCont;
                    page.Model = settingData;
                    this.Pages.Add(page);
                }
            }
        }
        
        protected override void OnSourceInitialized(EventArgs e) {
            base.OnSourceInitialized(e);
            // OnSourceInitialized is the first point at which the window has a native handle.
            WindowExtensions.HideMinimizeAndMaximizeButtons(this);
        }
        
        private bool Commit() {
            bool success = true;
            this.settings.LastSelectedIndex = this.SelectedIndex;
            // Every page is committed even after one fails, and a single false result makes the
            // whole commit false.
            foreach (SettingsPagePresenter page in this.Pages) {
                if (!page.Commit()) {
                    success = false;
                }
            }
            
            return success;
        }
        
        public void Cancel() {
            this.settings.LastSelectedIndex = this.SelectedIndex;
            foreach (SettingsPagePresenter page in this.Pages) {
                page.Cancel();
            }
        }
        
        private void OkBtn_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            // A failed commit leaves DialogResult unset, so the window stays open.
            if (this.Commit()) {
                this.DialogResult = true;
            }
        }
        
        private void CancelBtn_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            this.Cancel();
            this.DialogResult = false;
        }
        
        private void DefaultBtn_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            (listView.SelectedItem as SettingsPagePresenter).Reset();
        }
        
        private void SaveBtn_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            (listView.SelectedItem as SettingsPagePresenter).Save();
        }
        
        private void LoadBtn_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            (listView.SelectedItem as SettingsPagePresenter).Load();
        }
        
        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if ((e.AddedItems.Count > 0)) {
                // Only the first newly selected page is shown; a selection change that only
                // removes items leaves the last page in place.
                this.content.Content = e.AddedItems[0];
            }
            
            e.Handled = true;
        }

        private IContainerStorage contStorage;

        private IUnityContainer unityCont;

        private ILimitValueProvider limitValueProvider;

        private ISettings settings;
    }
}
