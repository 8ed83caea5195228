/*
 * Presentation control deriving from ObjectPresentationControl; the constructor runs
 * InitializeComponent to build and name the elements declared in its XAML, and no code here
 * changes their state afterwards.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.UI.Common.ComboBoxable;

using PresConstants = GALVENO.UI.Constants;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeTHaunchFlange2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeTHaunchFlange2Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeTHaunchFlange2Cut()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, RoutedEventArgs e)
        {

        }

    }
}
