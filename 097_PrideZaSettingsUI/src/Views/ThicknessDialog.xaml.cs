/*
 * Modal window for entering a thickness for a given code type. The text box is bound to the view
 * model's Size through a ThicknessUnitConverter, and only OK makes ShowDialog return true.
 */
using CI.ApplicationSettings.PreDesign;
using SyneLin.WsLibCssService;
using PrideZa.SettingsUI.ViewModels;
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.SettingsUI.Views
{
    /// <summary>
    /// Interaction logic for ThicknessDialog.xaml
    /// </summary>
    public partial class ThicknessDialog : MetroWindow
    {
        public ThicknessDialog(string title, CodeType codeType)
        {
            InitializeComponent();

            // The view model is always created with PreferredRounding1.
            var viewModel = new ThicknessDialogViewModel(title, codeType, PreferredRounding.PreferredRounding1);
            DataContext = viewModel;
            // The binding is made in code after DataContext is set. Because it names no Source, it
            // resolves Size against this view model.
            PART_TbEditText.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding(nameof(ThicknessDialogViewModel.Size)) { Converter = new CI.Common.UnitConverters.ThicknessUnitConverter() });
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return true. Cancel skips this
            // step, so ShowDialog returns false there.
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
