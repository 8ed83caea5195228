/*
 * Code-behind for a two-cut O-shape reinforcement panel with no event handlers. All its content
 * comes from the XAML that InitializeComponent loads.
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
    /// Interaction logic for ReinfCreatorShapeO2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeO2Cut : ObjectPresentationControl
	{
        /// <summary>
        /// InitializeComponent creates the named XAML elements. Nothing in the panel exists before
        /// this call.
        /// </summary>
        public ReinfCreatorShapeO2Cut()
        {
            InitializeComponent();
        }

	}
}
