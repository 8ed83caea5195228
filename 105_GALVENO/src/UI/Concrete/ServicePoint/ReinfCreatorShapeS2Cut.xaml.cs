/*
 * Presentation control built from its XAML that, in its handler, hides the stirrup edge length
 * label, value and unit of the nested ReinfCreatorRectGrid element.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.UI.Common.ComboBoxable;

using PresConstants = GALVENO.UI.Constants;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeS2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeS2Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeS2Cut()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, RoutedEventArgs e)
        {
            // Hidden, unlike Collapsed, keeps the three elements' layout space, so the
            // neighbouring cells of the grid do not move when they disappear.
            this.ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = Visibility.Hidden;
            this.ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = Visibility.Hidden;
            this.ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = Visibility.Hidden;
        }


    }
}
