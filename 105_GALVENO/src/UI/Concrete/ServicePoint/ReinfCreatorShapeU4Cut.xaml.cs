/*
 * Code-behind for a WPF control whose handler collapses the stirrupEdgeLen label, value and unit
 * of the nested ReinfCreatorRectGrid. Unlike ReinfCreatorShapeTrev4Cut, it keeps these fields out
 * of view and out of layout.
 */
using GALVENO.Services.Concrete;
using System.Windows.Controls;
using GALVENO.Services.CrossSection;
using GALVENO.UI.Common;
using GALVENO.UI.CrossSection;
using GALVENO.Utility2D;
using System.Windows;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeU4Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeU4Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeU4Cut()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The three must change together; collapsing only some of them would leave a stray
            // label or unit.
            ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = System.Windows.Visibility.Collapsed;
            ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = System.Windows.Visibility.Collapsed;
            ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
