namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using Fluent;

    /// <summary>
    /// Interaction logic for RibbonGroupCheckedDirections.xaml
    /// </summary>
    public partial class RibbonGroupCheckedDirections : RibbonGroupBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupCheckedDirections"/> class.
        /// </summary>
        public RibbonGroupCheckedDirections()
        {
            // Loads the group layout from its XAML. This group has no visibility or event logic in
            // code.
            this.InitializeComponent();
        }
    }
}
