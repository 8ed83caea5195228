/*
 * Code-behind for a presentation control whose handler turns off the stirrup edge length label,
 * value and unit shown by its nested ReinfCreatorRectGrid element.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.UI.Common.ComboBoxable;

using PresConstants = GALVENO.UI.Constants;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeT2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeT2Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeT2Cut()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler reads fields that InitializeComponent assigns, so it must not run before the
        /// constructor has finished; Hidden also keeps the elements' layout space reserved.
        /// </summary>
        private void Reinforcement_for_T_Loaded(object sender, RoutedEventArgs e)
        {
            this.ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = Visibility.Hidden;
            this.ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = Visibility.Hidden;
            this.ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = Visibility.Hidden;
        }

    }
}
