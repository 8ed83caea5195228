namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using Fluent;

    /// <summary>
    /// Interaction logic for RibbonGroupActFatigueCombi.xaml
    /// </summary>
    public partial class RibbonGroupActFatigueCombi : RibbonGroupBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupActFatigueCombi"/> class.
        /// </summary>
        public RibbonGroupActFatigueCombi()
        {
            // Loads the group layout from its XAML. This group has no code-behind logic of its
            // own.
            this.InitializeComponent();
        }
    }
}
