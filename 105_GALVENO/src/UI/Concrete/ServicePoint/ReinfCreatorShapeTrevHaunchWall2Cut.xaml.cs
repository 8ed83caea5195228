/*
 * Code-behind for a WPF control that loads its markup and does nothing more. The handler has no
 * body, so whatever the markup sets for the nested elements stays unchanged when it runs.
 */
using GALVENO.Services.Concrete;
using GALVENO.UI.Common;
using System.Windows.Controls;
using GALVENO.Services.CrossSection;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.CrossSection;
using GALVENO.Utility2D;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeTrevHaunchWall2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeTrevHaunchWall2Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeTrevHaunchWall2Cut()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
