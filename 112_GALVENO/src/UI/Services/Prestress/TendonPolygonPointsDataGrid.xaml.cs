/*
 * Data grid of tendon polygon point view models that re-applies the TextFormat of UnitX, UnitV and
 * UnitDist whenever its DataContext changes. Pushing edits back to the source is handled by the
 * ViewModelDataGrid base.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{
    public partial class TendonPolygonPointsDataGrid : ViewModelDataGrid<TendonSourceGeometryPolygonPointViewModel>
    {
        public TendonPolygonPointsDataGrid()
        {
            InitializeComponent();
            this.DataContextChanged += this.OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var format = this.UnitX.TextFormat;
            // Clearing and then restoring each format makes the assignment a real change, so the
            // displayed values are formatted again for the new context.
            this.UnitX.TextFormat = string.Empty;
            this.UnitX.TextFormat = format;
            format = this.UnitV.TextFormat;
            this.UnitV.TextFormat = string.Empty;
            this.UnitV.TextFormat = format;
            format = this.UnitDist.TextFormat;
            this.UnitDist.TextFormat = string.Empty;
            this.UnitDist.TextFormat = format;
        }
    }
}
