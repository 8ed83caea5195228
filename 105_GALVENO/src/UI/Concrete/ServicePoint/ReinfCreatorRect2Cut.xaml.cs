/*
 * Code-behind for a rectangle reinforcement view. When Reinforcement_for_rectangle_Loaded runs, it
 * collapses the stirrup edge length label, value and unit inside the embedded
 * ReinfCreatorRectGrid, so that row takes up no layout space.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorRect2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorRect2Cut : GALVENO.UI.Common.ObjectPresentationControl
    {
        public ReinfCreatorRect2Cut()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_rectangle_Loaded(object sender, RoutedEventArgs e)
        {
            this.ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = Visibility.Collapsed;
            this.ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = Visibility.Collapsed;
            this.ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = Visibility.Collapsed;
        }
    }
}
