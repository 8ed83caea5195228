/*
 * Modal window that asks for one line of text under a given title and exposes what was typed
 * through Result.
 */
using PrideZa.SettingsUI.ViewModels;
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.SettingsUI.Views
{
    /// <summary>
    /// Interaction logic for InputDialog.xaml
    /// </summary>
    public partial class InputDialog : MetroWindow
    {
        /// <summary>
        /// Set only by OK. It stays null when the dialog is cancelled or closed.
        /// </summary>
        public string Result { get; private set; }

        public InputDialog(string title)
        {
            InitializeComponent();

            Title = title;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Result = Input.Text;
            // Setting DialogResult on a window shown with ShowDialog closes it and makes
            // ShowDialog return true.
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusing the input on load lets the user type at once, without clicking into the box
            // first.
            Input.Focus();
        }
    }
}
