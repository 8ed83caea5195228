/*
 * Code-behind for a FlowDocument Section whose content comes from its XAML, and a view model
 * holding one Explanation string that is set in the constructor and can be replaced later.
 */
namespace GALVENO.ConcServicePresentation.Presenters
{
    using System.Windows;

    public partial class NotCalculatedResultExplBlock : System.Windows.Documents.Section
    {
        public NotCalculatedResultExplBlock()
        {
            InitializeComponent();
        }
    }

    public class NotCalculatedResultExplVM
    { 
        public NotCalculatedResultExplVM(string explanation)
        {
            Explanation = explanation;
        }

        public string Explanation { get; set; }
    }

}
