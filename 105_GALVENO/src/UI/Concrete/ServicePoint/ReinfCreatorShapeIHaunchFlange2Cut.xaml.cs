/*
 * Code-behind for a two-cut I-shape panel with a haunched flange; apart from building its XAML
 * content, it does nothing.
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
    /// Interaction logic for ReinfCreatorShapeIHaunchFlange2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeIHaunchFlange2Cut : ObjectPresentationControl
	{
        private void Reinforcement_for_I_Loaded(object sender, RoutedEventArgs e)
        {
        }
        public ReinfCreatorShapeIHaunchFlange2Cut()
        {
            InitializeComponent();
        }

	}
}
