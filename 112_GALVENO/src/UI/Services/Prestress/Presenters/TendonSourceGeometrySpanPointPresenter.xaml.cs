/*
 * Code-behind for a span point editor that fills in tooltips on load. It uses the bound view
 * model's parent projection to format the header and distance tooltips from resource strings. The
 * vertical distance radio button gets its tooltip text from the view model.
 */
using CI.Geometry2D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.UI.Services.Prestress.ViewModels;

namespace GALVENO.UI.Services.Prestress.Presenters
{
    /// <summary>
    /// Interaction logic for TendonSourceGeometrySpanPointPresenter.xaml
    /// </summary>
    public partial class TendonSourceGeometrySpanPointPresenter : UserControl
    {
        public TendonSourceGeometrySpanPointPresenter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tooltips are set only when the DataContext can be cast to
        /// TendonSourceGeometrySpanPointViewModelBase. Otherwise the handler leaves them as defined
        /// in XAML.
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            TendonSourceGeometrySpanPointViewModelBase viewModel = this.DataContext as TendonSourceGeometrySpanPointViewModelBase;
            if (viewModel != null) {
                // Any projection other than Projection2D.XY produces the label XZ.
                string projection = viewModel.Parent.Projection == Projection2D.XY ? "XY" : "XZ";
                verticalDistanceHeader.ToolTip = string.Format(Properties.Resources.VerticalDistanceToolTip, projection);
                verticalDistanceRadio.ToolTip = viewModel.VerticalDistanceRadioToolTip();
                distanceHeader.ToolTip = string.Format(Properties.Resources.DistanceInToolTip, projection);
                distanceValue.ToolTip = string.Format(Properties.Resources.DistanceInToolTip, projection);
            }
        }
    }
}
