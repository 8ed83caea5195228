/*
 * Code-behind for a user control that only loads its XAML layout and adds no behavior of its own.
 */
using CI.Geometry2D;
using GALVENO.UI.Services.Prestress.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress.Presenters
{
    /// <summary>
    /// Interaction logic for TendonSourceGeometrySpanPointNonePresenter.xaml
    /// </summary>
    public partial class TendonSourceGeometrySpanPointNonePresenter : UserControl
    {
        public TendonSourceGeometrySpanPointNonePresenter()
        {
            InitializeComponent();
        }
    }
}
