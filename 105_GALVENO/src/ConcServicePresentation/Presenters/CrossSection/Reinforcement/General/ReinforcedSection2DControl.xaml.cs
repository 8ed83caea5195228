/*
 * Code-behind for a presentation control that adds nothing beyond loading its XAML markup through
 * InitializeComponent.
 */
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters.CrossSection.Reinforcement.General
{
    /// <summary>
    /// Interaction logic for ReinforcedSection2DControl.xaml
    /// </summary>
    public partial class ReinforcedSection2DControl : ObjectPresentationControl
    {
        public ReinforcedSection2DControl()
        {
            InitializeComponent();
        }
    }
}
