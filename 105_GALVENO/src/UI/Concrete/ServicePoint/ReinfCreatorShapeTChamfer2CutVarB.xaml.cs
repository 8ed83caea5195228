/*
 * Presentation control derived from ObjectPresentationControl; InitializeComponent in the
 * constructor builds every element declared in its XAML, so that markup alone sets its layout and
 * visibility.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.UI.Common.ComboBoxable;

using PresConstants = GALVENO.UI.Constants;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeTChamfer2CutVarB.xaml
    /// </summary>
    public partial class ReinfCreatorShapeTChamfer2CutVarB : ObjectPresentationControl
    {
        public ReinfCreatorShapeTChamfer2CutVarB()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_T_Loaded(object sender, RoutedEventArgs e)
        {

        }

    }
}
