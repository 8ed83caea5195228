namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using System.Windows.Controls;

    using Fluent;

    /// <summary>
    /// Interaction logic for RibbonGroupCombinationSelector.xaml
    /// </summary>
    public partial class RibbonGroupCombinationSelector : RibbonGroupBox
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupCombinationSelector"/> class.
        /// </summary>
        public RibbonGroupCombinationSelector()
        {
            // Loads the group layout from its XAML. Combination selection is handled through the
            // bindings declared there.
            this.InitializeComponent();
        }

    }
}
