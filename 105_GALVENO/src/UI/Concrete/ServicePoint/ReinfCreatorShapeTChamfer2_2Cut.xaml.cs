/*
 * Presentation control built from its XAML; its handler hides the three stirrup edge length
 * elements, namely the label, value and unit, held by the nested ReinfCreatorRectGrid.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.UI.Common.ComboBoxable;

using PresConstants = GALVENO.UI.Constants;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeTChamfer2_2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeTChamfer2_2Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeTChamfer2_2Cut()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, RoutedEventArgs e)
        {
            // Each assignment reaches through ReinfCreatorRectGrid, so those three members must
            // stay accessible on that nested element for this code to compile.
            this.ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = Visibility.Hidden;
            this.ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = Visibility.Hidden;
            this.ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = Visibility.Hidden;
        }

    }
}
