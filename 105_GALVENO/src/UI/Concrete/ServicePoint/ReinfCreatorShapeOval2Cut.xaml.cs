/*
 * Code-behind for a two-cut oval reinforcement panel. It has no handlers, so everything it shows
 * comes from its XAML markup.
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
    /// Interaction logic for ReinfCreatorShapeOval2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeOval2Cut : ObjectPresentationControl
	{
        /// <summary>
        /// InitializeComponent loads that markup and creates the named elements. It has to run
        /// before anything touches them.
        /// </summary>
        public ReinfCreatorShapeOval2Cut()
        {
            InitializeComponent();
        }

	}
}
