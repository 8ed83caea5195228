/*
 * Code-behind for the capacity-check result ribbon. Setup puts a presenter into DataContext for
 * the XAML bindings. UpdateVisibility reads DataContext as a SingleCheckViewModel and the concrete
 * member data of the selected section. From these it shows or hides ribbon parts and may switch on
 * the NMy diagram. It ends by asking the view model to refresh the ribbon.
 */
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Fluent;
using System.Windows;


namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interaction logic for CheckCapacity.xaml
    /// </summary>
    public partial class CheckCapacity : IUpdateVisibility
    {
        #region Constructor

        public CheckCapacity() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds commands
        /// </summary>
        public SetupPresenter Setup
        {
            // Write-only: assigning DataContext is what lets the XAML command bindings resolve.
            set
            {
                DataContext = value;
            }
        }

        public void UpdateVisibility()
        {
            SingleCheckViewModel viewModel = DataContext as SingleCheckViewModel;

            IConcreteMemberData memberData = viewModel.SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();

            // Slab-check angle settings appear only for Slab2D members.
            RibbonGroupSlabCheckAngles.Visibility = memberData.MemberType == StructModel.Structure.MemberType.Slab2D ? Visibility.Visible : Visibility.Collapsed;
            // When the eccentricity diagram is drawn, the cut options and the ultimate load point
            // toggle are hidden.
            cuts.Visibility = (viewModel.Project.ResultPresentationSetting.DrawEccDiagram) ? Visibility.Collapsed : Visibility.Visible;
            loads.OnOffShowUltimateLoadPoint.Visibility = (viewModel.Project.ResultPresentationSetting.DrawEccDiagram) ? Visibility.Collapsed : Visibility.Visible;

            // True for Slab1D and Slab2D; for these members the NM and NMz diagram toggles are
            // hidden.
            var DrawInteractionDiagram = (memberData.MemberType == StructModel.Structure.MemberType.Slab1D || memberData.MemberType == StructModel.Structure.MemberType.Slab2D);
            cuts.OnOffDrawNMDiagram.Visibility = DrawInteractionDiagram ? Visibility.Collapsed : Visibility.Visible;
            cuts.OnOffDrawNMzDiagram.Visibility = DrawInteractionDiagram ? Visibility.Collapsed : Visibility.Visible;

            // Example: a Slab2D member with the standard diagram on and both MyMz and NMy off
            // would leave no slab diagram chosen, so the NMy toggle command is executed with true.
            if (DrawInteractionDiagram && viewModel.Project.ResultPresentationSetting.DrawStandardDiagram
                && !viewModel.Project.ResultPresentationSetting.DrawMyMzDiagram && !viewModel.Project.ResultPresentationSetting.DrawNMyDiagram)
            {
                viewModel.OnOffDrawNMyDiagramCommand.Execute(true);
            }
            // Called last so the ribbon refresh reflects any diagram switched on above.
            viewModel.UpdateRibbonAndButtons();
        }

        #endregion

    }
}
