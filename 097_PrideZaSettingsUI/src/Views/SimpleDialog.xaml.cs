/*
 * Modal window that shows a list of strings under a title through a SimpleDialogViewModel. Only OK
 * makes ShowDialog return true.
 */
using PrideZa.SettingsUI.ViewModels;
using MahApps.Metro.Controls;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.SettingsUI.Views
{
    /// <summary>
    /// Interaction logic for SimpleDialog.xaml
    /// </summary>
    public partial class SimpleDialog : MetroWindow
    {
        public SimpleDialog(string title, IList<string> data)
        {
            InitializeComponent();

            var viewModel = new SimpleDialogViewModel(data);
            viewModel.Title = title;
            DataContext = viewModel;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is set before Close, so a caller of ShowDialog sees true.
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false.
            Close();
        }
    }
}
