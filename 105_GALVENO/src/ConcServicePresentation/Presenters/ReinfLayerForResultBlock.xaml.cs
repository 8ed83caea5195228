/*
 * Code-behind for a FlowDocument Section whose whole content is loaded from XAML by
 * InitializeComponent.
 */
namespace GALVENO.ConcServicePresentation.Presenters
{
    using System.Windows;

    public partial class ReinfLayerForResultBlock : System.Windows.Documents.Section
    {
        public ReinfLayerForResultBlock()
        {
            InitializeComponent();
        }
    }
}
