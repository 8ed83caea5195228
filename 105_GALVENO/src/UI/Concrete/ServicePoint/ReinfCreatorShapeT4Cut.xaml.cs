/*
 * Presentation control built from its XAML; when its handler runs, it makes the stirrup edge
 * length label, value and unit of the nested ReinfCreatorRectGrid visible.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.UI.Common.ComboBoxable;

using PresConstants = GALVENO.UI.Constants;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeT4Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeT4Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeT4Cut()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, RoutedEventArgs e)
        {
            // Visible is set explicitly so the three elements show even if the markup or earlier
            // code left them Hidden or Collapsed.
            this.ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = Visibility.Visible;
            this.ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = Visibility.Visible;
            this.ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = Visibility.Visible;
        }


    }
}
