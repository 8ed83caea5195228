/*
 * Presentation control built from its XAML whose handler shows the stirrup edge length label,
 * value and unit of its nested ReinfCreatorRectGrid element.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.UI.Common.ComboBoxable;

using PresConstants = GALVENO.UI.Constants;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeTT4Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeTT4Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeTT4Cut()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting Visible each time the handler runs overwrites whatever the markup or earlier
            // calls set, so these elements always appear after it.
            this.ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = Visibility.Visible;
            this.ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = Visibility.Visible;
            this.ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = Visibility.Visible;
        }

    }
}
