/*
 * Main settings window, which closes itself when its view model raises DialogClosed.
 */
using PrideZa.SettingsUI.ViewModels;
using MahApps.Metro.Controls;
using System.Windows.Controls;

namespace PrideZa.SettingsUI.Views
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : MetroWindow
    {
        /// <summary>
        /// The parameterless constructor sets no DataContext and subscribes to no view model event.
        /// </summary>
        public SettingsView()
        {
            InitializeComponent();
        }

        public SettingsView(SettingsViewModel settingsVM)
        {
            InitializeComponent();
            // The DialogClosed subscription lets the view model end the dialog without holding a
            // reference to the window.
            DataContext = settingsVM;
            (DataContext as SettingsViewModel).DialogClosed += OnDialogClosed;
        }

        private void OnDialogClosed()
        {
            this.Close();
        }
    }
}
