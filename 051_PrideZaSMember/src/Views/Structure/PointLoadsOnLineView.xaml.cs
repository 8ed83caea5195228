/*
 * Code-behind for the point loads grid. Each clipboard paste is bracketed by a multi-edit: one is
 * opened on every item before the paste and closed afterwards, and then the parent's
 * LoadCaseViewModel is asked to refresh.
 */
namespace PrideZa.SMember.Views.Structure
{
    using System.Windows;
    using PrideZa.SMember.ViewModels.Structure;
    using Telerik.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for PointLoadsOnLineView.xaml
    /// </summary>
    public partial class PointLoadsOnLineView : System.Windows.Controls.UserControl
    {
        public PointLoadsOnLineView()
        {
            this.InitializeComponent();
        }

        private void RadGridEditor_Pasting(object sender, Telerik.Windows.Controls.GridViewClipboardEventArgs e)
        {
            var grid = sender as RadGridView;

            foreach (var item in grid.Items)
            {
                // This is a hard cast, so every item must implement IMultiEditableObject; only
                // null items are skipped.
                var vm = (IMultiEditableObject)item;
                if (vm == null)
                {
                    continue;
                }

                // Pasting fires before Pasted, so each BeginMultiEdit here is matched by an
                // EndMultiEdit there.
                vm.BeginMultiEdit();
            }
        }

        private void RadGridEditor_Pasted(object sender, RadRoutedEventArgs e)
        {
            var grid = sender as RadGridView;

            foreach (var item in grid.Items)
            {
                var vm = (IMultiEditableObject)item;
                if (vm == null)
                {
                    continue;
                }

                vm.EndMultiEdit();
            }

            // The refresh happens only when the direct parent element's DataContext is a
            // LoadCaseViewModel; otherwise the paste ends without one.
            if (this.Parent is FrameworkElement frameworkElement)
            {
                if (frameworkElement.DataContext is LoadCaseViewModel caseViewModel)
                {
                    caseViewModel.Refresh();
                }
            }
        }
    }
}
