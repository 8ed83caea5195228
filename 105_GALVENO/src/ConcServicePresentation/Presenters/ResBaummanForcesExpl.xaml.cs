/*
 * Code-behind for a FlowDocument Section whose content is loaded from XAML by InitializeComponent.
 */
namespace GALVENO.ConcServicePresentation.Presenters
{
    using System.Windows;

    public partial class ResBaummanForcesExpl : System.Windows.Documents.Section
    {
        public ResBaummanForcesExpl()
        {
            InitializeComponent();
        }
    }
}
