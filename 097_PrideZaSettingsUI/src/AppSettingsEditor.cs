/*
 * Opens the settings window as a modal dialog and reports whether the user saved. EditSettings
 * builds a settings store from the given settings service, wraps the service and the store in a
 * SettingsViewModel, and shows a SettingsView bound to that view model. Only after the window
 * closes does it read the view model's IsSaved flag.
 */
using CI.ApplicationSettings.Concrete;
using CI.Controls.PropertyGrid;
using PrideZa.SettingsStore.Application;
using PrideZa.SettingsUI.Services;
using PrideZa.SettingsUI.ViewModels;
using PrideZa.SettingsUI.Views;
using MahApps.Metro.Controls.Dialogs;

namespace PrideZa.SettingsUI
{
	/// <summary>
	/// Provides editing of application settings.
	/// </summary>
	public class AppSettingsEditor : IAppSettingsEditor
    {
        /// <summary>
        /// Factory used on each EditSettings call, so every dialog gets a store built from the
        /// settings passed to that call.
        /// </summary>
        private readonly IAppSettingsStoreFactory appStoreFactory;
        public AppSettingsEditor(IAppSettingsStoreFactory appStoreFactory)
        {
            this.appStoreFactory = appStoreFactory;
        }

        public bool EditSettings(CI.ProjectData.IAppSettings appSettingsService)
        {
            var appStore = appStoreFactory.CreateSettingStores(appSettingsService);
            var vm = new SettingsViewModel(appSettingsService, appStore, DialogCoordinator.Instance);
            var view = new SettingsView(vm);
            // The null-conditional leaves Owner null when there is no current WPF Application, so
            // the window then opens without an owner.
            view.Owner = System.Windows.Application.Current?.MainWindow;

            // ShowDialog blocks until the window closes, so IsSaved is read only after the user
            // has finished.
            view.ShowDialog();

            return vm.IsSaved;
        }
    }
}
