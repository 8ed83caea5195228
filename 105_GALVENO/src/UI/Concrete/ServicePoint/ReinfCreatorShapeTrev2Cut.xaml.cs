/*
 * Code-behind for a WPF control whose handler, on each run, collapses the three stirrupEdgeLen
 * elements of the nested ReinfCreatorRectGrid. Everything else comes from the markup that
 * InitializeComponent loads.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.Services.Concrete;
using GALVENO.UI.Common;
using GALVENO.Services.CrossSection;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.CrossSection;
using GALVENO.Utility2D;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeTrev2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeTrev2Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeTrev2Cut()
        {
            // Creates the named elements from the markup, so ReinfCreatorRectGrid can only be used
            // in the handler after this call.
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = System.Windows.Visibility.Collapsed;
            ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = System.Windows.Visibility.Collapsed;
            ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
