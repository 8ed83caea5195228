/*
 * A DataGrid built from XAML; LoopedBarLayersPresentation creates instances of it to take its
 * named column objects.
 */
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Interaction logic for LoopedBarLayersColumns.xaml
    /// </summary>
    public partial class LoopedBarLayersColumns : DataGrid
    {
        public LoopedBarLayersColumns()
        {
            InitializeComponent();
        }
    }
}
