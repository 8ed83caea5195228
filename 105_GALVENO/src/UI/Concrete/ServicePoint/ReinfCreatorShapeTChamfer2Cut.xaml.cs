/*
 * Presentation control whose handler hides the stirrup edge length label, its value element and
 * its unit in the nested ReinfCreatorRectGrid, which InitializeComponent builds from the XAML.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.UI.Common.ComboBoxable;

using PresConstants = GALVENO.UI.Constants;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeTChamfer2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeTChamfer2Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeTChamfer2Cut()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, RoutedEventArgs e)
        {
            // This relies on InitializeComponent having set ReinfCreatorRectGrid; if it ran
            // earlier, this first assignment would throw a NullReferenceException.
            this.ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = Visibility.Hidden;
            this.ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = Visibility.Hidden;
            this.ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = Visibility.Hidden;
        }

    }
}
