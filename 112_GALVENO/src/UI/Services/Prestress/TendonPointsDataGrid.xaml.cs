/*
 * Data grid of tendon point view models that re-applies the TextFormat of UnitX and Unitv on every
 * DataContext change. Pushing edits back to the source is handled by the ViewModelDataGrid base.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{
    public partial class TendonPointsDataGrid : ViewModelDataGrid<TendonSourceGeometryPointDataViewModel>
    {
        public TendonPointsDataGrid()
        {
            InitializeComponent();
            this.DataContextChanged += this.OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var format = this.UnitX.TextFormat;
            // Passing through an empty format makes the re-assignment an actual change, even
            // though the format ends up the same.
            this.UnitX.TextFormat = string.Empty;
            this.UnitX.TextFormat = format;
            format = this.Unitv.TextFormat;
            this.Unitv.TextFormat = string.Empty;
            this.Unitv.TextFormat = format;
        }
    }
}
