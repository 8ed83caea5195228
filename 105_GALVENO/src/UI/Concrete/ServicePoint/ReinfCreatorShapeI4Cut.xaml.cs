using GALVENO.Nuget.FontAwesome;
using GALVENO.Services.Concrete.ReinforcedSection;
using System.Windows;
using System.Windows.Controls;
using GALVENO.Beta.ConcSetup;
using GALVENO.UI.Concrete.Services.Presenters.CrossSection.Reinforcement.Rectan;
using System.CodeDom.Compiler;           
using GALVENO.UI.Common;                       
using GALVENO.UI.Concrete.Services.Presenters.CrossSection;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeI4Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeI4Cut : ObjectPresentationControl
	{
        private void Reinforcement_for_I_Loaded(object sender, RoutedEventArgs e)
        {
            // The visibility is set on every load, so the row is shown whatever state the grid
            // held before. Repeating it on a later Loaded event changes nothing.
            ReinfCreatorRectGrid.stirrupEdgeLen.Visibility =
            ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility =
            ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = Visibility.Visible;
        }
        public ReinfCreatorShapeI4Cut()
        {
            InitializeComponent();
        }

	}
}
