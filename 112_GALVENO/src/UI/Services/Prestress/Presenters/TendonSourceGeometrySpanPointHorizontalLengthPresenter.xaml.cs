/*
 * Code-behind for a span point editor that sets tooltips once it has loaded. It reads the bound
 * view model to pick a projection name and builds header tooltips from resource format strings.
 * The radio button tooltips come from the view model, including one for the horizontal distance
 * choice.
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
    /// Interaction logic for TendonSourceGeometrySpanPointHorizontalLengthPresenter.xaml
    /// </summary>
    public partial class TendonSourceGeometrySpanPointHorizontalLengthPresenter : UserControl
    {
        public TendonSourceGeometrySpanPointHorizontalLengthPresenter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This runs only when the DataContext is a TendonSourceGeometrySpanPointViewModelBase. For
        /// any other or a null DataContext, every tooltip keeps its XAML value.
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            TendonSourceGeometrySpanPointViewModelBase viewModel = this.DataContext as TendonSourceGeometrySpanPointViewModelBase;
            if (viewModel != null) {
                // XY is used only for Projection2D.XY. Every other projection value is labeled XZ.
                string projection = viewModel.Parent.Projection == Projection2D.XY ? "XY" : "XZ";
                verticalDistanceHeader.ToolTip = string.Format(Properties.Resources.VerticalDistanceToolTip, projection);
                verticalDistanceRadio.ToolTip = viewModel.VerticalDistanceRadioToolTip();
                distanceHeader.ToolTip = string.Format(Properties.Resources.DistanceInToolTip, projection);
                distanceValue.ToolTip = string.Format(Properties.Resources.DistanceInToolTip, projection);
                // This control also has a horizontal distance radio button, so it needs the extra
                // tooltip that the other span point presenters do not set.
                horizontalDistanceRadio.ToolTip = viewModel.HorizontalDistanceRadioToolTip();
            }
        }
    }
}
