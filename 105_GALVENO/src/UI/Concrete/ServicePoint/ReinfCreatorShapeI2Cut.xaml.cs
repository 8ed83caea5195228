/*
 * Code-behind for a two-cut I-shape reinforcement panel whose nested ReinfCreatorRectGrid holds a
 * stirrup edge-length row. When the panel loads, that row's label, value and unit are collapsed.
 * Collapsed elements are hidden and also take no layout space.
 */
using GALVENO.Nuget.FontAwesome;
using GALVENO.Services.Concrete.ReinforcedSection;
using System.Windows;
using System.Windows.Controls;
using GALVENO.Beta.ConcSetup;
using GALVENO.UI.Concrete.Services.Presenters.CrossSection.Reinforcement.ShapeI;
using GALVENO.UI.Concrete.Services.Presenters.CrossSection.Reinforcement.Rectan;
using System.CodeDom.Compiler;           
using GALVENO.UI.Common;                       
using GALVENO.UI.Concrete.Services.Presenters.CrossSection;
using GALVENO.Services.Concrete.ReinforcedSection.CrossSection.Reinforcement.ShapeI;
using GALVENO.Beta.ConcSetup.CrossSection.Reinforcement.ShapeI;
using GALVENO.Services.Concrete.ReinforcedSection.CrossSection.Reinforcement.Rectan;
using Microsoft.Win32;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeI2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeI2Cut : ObjectPresentationControl
	{
        private void Reinforcement_for_I_Loaded(object sender, RoutedEventArgs e)
        {
            // One chained assignment sets all three elements. Running it again on a later Loaded
            // event gives the same result.
            ReinfCreatorRectGrid.stirrupEdgeLen.Visibility =
            ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility =
            ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = Visibility.Collapsed;
        }
        public ReinfCreatorShapeI2Cut()
        {
            InitializeComponent();
        }

	}
}
