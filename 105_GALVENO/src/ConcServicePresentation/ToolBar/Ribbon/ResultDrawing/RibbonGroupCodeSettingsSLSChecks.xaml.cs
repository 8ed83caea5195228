namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using System.Windows.Controls;

    using Fluent;

    /// <summary>
    /// Interaction logic for RibbonGroupCodeSettingsSLSChecks.xaml
    /// </summary>
    public partial class RibbonGroupCodeSettingsSLSChecks : RibbonGroupBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupCodeSettingsSLSChecks"/> class.
        /// </summary>
        public RibbonGroupCodeSettingsSLSChecks()
        {
            // Loads the group layout from its XAML. This group has no code-behind logic of its
            // own.
            this.InitializeComponent();
        }
    }
}
