/*
 * Code-behind for a WPF control that only loads its markup. Its handler is empty, so unlike the
 * similar controls here it leaves the nested grid's stirrupEdgeLen fields as the markup defines
 * them.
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
    /// Interaction logic for ReinfCreatorShapeTrevHaunchFlange2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeTrevHaunchFlange2Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeTrevHaunchFlange2Cut()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}
