/*
 * Data grid of tendon span view models that re-applies the TextFormat of UnitBeginX and UnitEndX
 * on every DataContext change. The ViewModelDataGrid base handles pushing edits back.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{
    public partial class TendonSpanDataGrid : ViewModelDataGrid<TendonSourceGeometrySpanViewModel>
    {
        public TendonSpanDataGrid()
        {
            InitializeComponent();
            this.DataContextChanged += this.OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var format = this.UnitBeginX.TextFormat;
            // Assigning an empty format in between makes restoring the old format a real change
            // rather than a no-op.
            this.UnitBeginX.TextFormat = string.Empty;
            this.UnitBeginX.TextFormat = format;
            format = this.UnitEndX.TextFormat;
            this.UnitEndX.TextFormat = string.Empty;
            this.UnitEndX.TextFormat = format;
        }
    }
}
