/*
 * Code-behind for the tendon spans view that makes PointContent choose its template again whenever
 * the DataContext changes.
 */
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace GALVENO.UI.Services.Prestress
{
    public partial class TendonSpansPresenter : UserControl
    {
        public TendonSpansPresenter()
        {
            this.InitializeComponent();
            this.DataContextChanged += this.OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Refresh content - meric, thickness etc.
            var tmp = PointContent.ContentTemplateSelector;
            // Setting null and then restoring the same selector forces WPF to run template
            // selection again for the current content.
            PointContent.ContentTemplateSelector = null;
            PointContent.ContentTemplateSelector = tmp;
        }
    }
}
