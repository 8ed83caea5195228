namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using System.Windows.Controls;
    using Fluent;

    /// <summary>
    /// Interaction logic for RibbonGroupCracksInGround.xaml
    /// </summary>
    public partial class RibbonGroupCracksInGround : RibbonGroupBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupCracksInGround"/> class.
        /// </summary>
        public RibbonGroupCracksInGround()
        {
            // Loads the group layout from its XAML. This group has no code-behind logic of its
            // own.
            this.InitializeComponent();
        }
    }
}
