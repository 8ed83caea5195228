/*
 * Code-behind for a span point editor that sets its tooltips after loading. The projection name
 * from the view model's parent is inserted into resource format strings for the headers and the
 * distance value. The view model supplies the vertical distance radio tooltip.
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
    /// Interaction logic for TendonSourceGeometrySpanPointRadiusPresenter.xaml
    /// </summary>
    public partial class TendonSourceGeometrySpanPointRadiusPresenter : UserControl
    {
        public TendonSourceGeometrySpanPointRadiusPresenter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This does nothing unless the DataContext is a
        /// TendonSourceGeometrySpanPointViewModelBase, so a DataContext assigned after load does
        /// not update the tooltips.
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            TendonSourceGeometrySpanPointViewModelBase viewModel = this.DataContext as TendonSourceGeometrySpanPointViewModelBase;
            if (viewModel != null) {
                // Only Projection2D.XY gives the label XY. All other values fall to XZ.
                string projection = viewModel.Parent.Projection == Projection2D.XY ? "XY" : "XZ";
                verticalDistanceHeader.ToolTip = string.Format(Properties.Resources.VerticalDistanceToolTip, projection);
                verticalDistanceRadio.ToolTip = viewModel.VerticalDistanceRadioToolTip();
                distanceHeader.ToolTip = string.Format(Properties.Resources.DistanceInToolTip, projection);
                distanceValue.ToolTip = string.Format(Properties.Resources.DistanceInToolTip, projection);
            }
        }
    }
}
