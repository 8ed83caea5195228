/*
 * Code-behind for a WPF control that loads its markup and, in its handler, collapses the three
 * stirrupEdgeLen elements of the nested ReinfCreatorRectGrid.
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
    /// Interaction logic for ReinfCreatorShapeZ2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeZ2Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeZ2Cut()
        {
            // Must run first, because the grid field is only assigned once the markup is loaded.
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Collapsed removes the elements from layout as well as from view, unlike Hidden.
            ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = System.Windows.Visibility.Collapsed;
            ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = System.Windows.Visibility.Collapsed;
            ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
