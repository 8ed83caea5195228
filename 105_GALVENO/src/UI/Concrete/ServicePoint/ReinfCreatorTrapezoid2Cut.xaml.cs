/*
 * Presentation control built from its XAML; its handler hides the stirrup edge length label, value
 * and unit that belong to the nested ReinfCreatorRectGrid element.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.UI.Common.ComboBoxable;

using PresConstants = GALVENO.UI.Constants;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorTrapezoid2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorTrapezoid2Cut : ObjectPresentationControl
    {
        public ReinfCreatorTrapezoid2Cut()
        {
            InitializeComponent();

        }

        private void Reinforcement_for_rectangle_Loaded(object sender, RoutedEventArgs e)
        {
            // This reads the named ReinfCreatorRectGrid field, which InitializeComponent sets in
            // the constructor; Hidden keeps the elements' layout slots reserved, unlike Collapsed.
            this.ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = Visibility.Hidden;
            this.ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = Visibility.Hidden;
            this.ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = Visibility.Hidden;
        }


    }
}
