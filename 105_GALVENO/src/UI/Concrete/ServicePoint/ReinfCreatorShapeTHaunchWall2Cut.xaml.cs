/*
 * WPF code-behind whose handler collapses the stirrupEdgeLen label, value and unit inside the
 * nested ReinfCreatorRectGrid, so none of the three takes layout space.
 */
using GALVENO.Services.Concrete;
using System.Windows.Controls;
using GALVENO.Services.CrossSection;
using GALVENO.UI.CrossSection;
using GALVENO.Utility2D;
using System.Windows;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeTHaunchWall2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeTHaunchWall2Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeTHaunchWall2Cut()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Collapsed, unlike Hidden, also frees the layout space. All three are set together so
            // that no label or unit is left showing alone.
            ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = System.Windows.Visibility.Collapsed;
            ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = System.Windows.Visibility.Collapsed;
            ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
