using System.Windows;
using System.Windows.Controls;
using FrameModeler.ViewModels;

namespace FrameModeler.Views
{
    /// <summary>The dialog that lists an open model's import nonconformities, one message a line.</summary>
    public class ImportNonconformityView : Window
    {
        public ImportNonconformityView(ImportNonconformityVM viewModel)
        {
            DataContext = viewModel;
            Width = 500;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Content = new ListBox { ItemsSource = viewModel.Items, DisplayMemberPath = "Message" };
        }
    }
}
