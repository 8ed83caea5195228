/*
 * Code-behind for a table row group defined in XAML; the constructor only calls
 * InitializeComponent, which loads the rows declared in the markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;


namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Interaction logic for TableBrittleFailureAreaExplanation.xaml
    /// </summary>
    public partial class TableBrittleFailureAreaExplanation : TableRowGroup
    {
        public TableBrittleFailureAreaExplanation()
        {
            InitializeComponent();
        }
    }
}
