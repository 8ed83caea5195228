namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using System.Windows.Controls;

    using Fluent;

    /// <summary>
    /// Interaction logic for RibbonGroupCrackWidthPoint.xaml
    /// </summary>
    public partial class RibbonGroupCrackWidthPoint : RibbonGroupBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupCrackWidthPoint"/> class.
        /// </summary>
        public RibbonGroupCrackWidthPoint()
        {
            // Loads the group layout from its XAML. This group has no code-behind logic of its
            // own.
            this.InitializeComponent();
        }
    }
}
