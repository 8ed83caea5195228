/*
 * Code-behind for a presentation control that adds nothing beyond loading its XAML markup through
 * InitializeComponent.
 */
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters.CrossSection.Reinforcement.General
{
    /// <summary>
    /// Interaction logic for ReinforcedSectionControl.xaml
    /// </summary>
    public partial class ReinforcedSectionControl : ObjectPresentationControl
    {
        public ReinforcedSectionControl()
        {
            InitializeComponent();
        }
    }
}
