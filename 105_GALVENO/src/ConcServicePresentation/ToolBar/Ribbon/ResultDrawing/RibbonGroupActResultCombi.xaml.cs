namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using Fluent;

    /// <summary>
    /// Interaction logic for RibbonGroupActResultCombi.xaml
    /// </summary>
    public partial class RibbonGroupActResultCombi : RibbonGroupBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupActResultCombi"/> class.
        /// </summary>
        public RibbonGroupActResultCombi()
        {
            // Loads the group layout from its XAML. Any behaviour comes from the bindings declared
            // there.
            this.InitializeComponent();
        }
    }
}
