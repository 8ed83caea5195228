/*
 * Opens the settings window as a modal dialog. It asks the store factory for settings stores and
 * passes them, with the settings service and the shared MahApps dialog coordinator, to a new view
 * model that backs the view shown over the calling window.
 */
using PrideZa.SettingsStore;
using PrideZa.SettingsStore.Application;
using PrideZa.SettingsStore.Services;
using PrideZa.SettingsStore.States;
using PrideZa.SettingsUI.ViewModels;
using PrideZa.SettingsUI.Views;
using MahApps.Metro.Controls.Dialogs;
using System.Collections.Generic;
using System.Windows;

namespace PrideZa.SettingsUI.Services.Application
{
    public class AppSettingsDialogService : IAppSettingsDialogService
    {
        private readonly IAppSettingsService appSettingsService;

        private readonly IAppSettingsStoreFactory appStoreFactory;

        public AppSettingsDialogService(IAppSettingsStoreFactory appStoreFactory, IAppSettingsService appSettingsService)
        {
            this.appStoreFactory = appStoreFactory;
            this.appSettingsService = appSettingsService;
        }

        public void ShowSettingsDialog(Window caller)
        {
            // Each call asks the factory for stores again, so every dialog gets its own list.
            IList<ISettingsStore<ISettingsState>> stores = this.appStoreFactory.CreateSettingStores();
            var viewModel = new SettingsViewModel(this.appSettingsService, stores, DialogCoordinator.Instance);
            Window settingsDialog = new SettingsView(viewModel);
            settingsDialog.Owner = caller;
            // Blocks until the user closes the dialog.
            settingsDialog.ShowDialog();
        }
    }
}
