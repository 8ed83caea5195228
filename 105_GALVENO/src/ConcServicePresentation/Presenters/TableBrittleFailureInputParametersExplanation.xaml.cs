/*
 * Code-behind for a table row group defined in XAML; its constructor only calls
 * InitializeComponent so the rows declared in the markup are built on creation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;


namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Interaction logic for TableBrittleFailureInputParametersExplanation.xaml
    /// </summary>
    public partial class TableBrittleFailureInputParametersExplanation : TableRowGroup
    {
        public TableBrittleFailureInputParametersExplanation()
        {
            InitializeComponent();
        }
    }
}
