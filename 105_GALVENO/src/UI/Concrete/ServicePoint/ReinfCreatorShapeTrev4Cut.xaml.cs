/*
 * Code-behind for a WPF control whose handler makes the stirrupEdgeLen label, value and unit of
 * the nested ReinfCreatorRectGrid visible, the opposite of the controls here that collapse them.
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
    /// Interaction logic for ReinfCreatorShapeTrev4Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeTrev4Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeTrev4Cut()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Set explicitly, so the three fields show whatever visibility the grid's own markup
            // gives them.
            ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = System.Windows.Visibility.Visible;
            ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = System.Windows.Visibility.Visible;
            ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = System.Windows.Visibility.Visible;
        }
    }
}
