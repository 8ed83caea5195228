namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using System.Windows.Controls;

    using Fluent;

    /// <summary>
    /// Interaction logic for RibbonGroupCracksInGroundSetting.xaml
    /// </summary>
    public partial class RibbonGroupCracksInGroundSetting : RibbonGroupBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupCracksInGroundSetting"/> class.
        /// </summary>
        public RibbonGroupCracksInGroundSetting()
        {
            // Loads the group layout from its XAML. This class adds no members beyond the
            // generated ones.
            this.InitializeComponent();
        }
    }
}
