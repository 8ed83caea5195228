/*
 * Code-behind for a left-facing L-shape two-cut reinforcement panel. Each time it loads, it hides
 * the stirrup edge-length label, value and unit of its nested ReinfCreatorRectGrid.
 */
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
    /// Interaction logic for ReinfCreatorShapeLleft2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeLleft2Cut : ObjectPresentationControl
	{
        private void Reinforcement_for_L_Loaded(object sender, RoutedEventArgs e)
        {
            // Collapsed, not Hidden, so the row frees its layout space. Setting it again on later
            // loads is harmless.
            ReinfCreatorRectGrid.stirrupEdgeLen.Visibility =
            ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility =
            ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = Visibility.Collapsed;
        }

        public ReinfCreatorShapeLleft2Cut()
        {
            InitializeComponent();
        }

	}
}
