namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using System.Windows.Controls;

    using Fluent;

    /// <summary>
    /// Interaction logic for RibbonGroupCheckCalculation.xaml
    /// </summary>
    public partial class RibbonGroupCheckCalculation : RibbonGroupBox
    {


        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroupCheckCalculation"/> class.
        /// </summary>
        public RibbonGroupCheckCalculation()
        {
            // Loads the group layout from its XAML. This class adds no members beyond the
            // generated ones.
            this.InitializeComponent();
        }

    }
}
