namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using System.Windows.Controls;

    using Fluent;

    /// <summary>
    /// Interaction logic for RibbonGroupCodeSettingsEvaluationOfInteractionDiagram.xaml
    /// </summary>
    public partial class RibbonGroupCodeSettingsEvaluationOfInteractionDiagram : RibbonGroupBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupCodeSettingsEvaluationOfInteractionDiagram"/> class.
        /// </summary>
        public RibbonGroupCodeSettingsEvaluationOfInteractionDiagram()
        {
            // Loads the group layout from its XAML. Its settings are expected to be bound through
            // the DataContext.
            this.InitializeComponent();
        }
    }
}
