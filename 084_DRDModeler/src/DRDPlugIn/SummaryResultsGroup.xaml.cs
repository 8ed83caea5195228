/*
 * Code-behind for a ribbon group that resets both case selectors whenever its data context
 * changes.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for SummaryResultsGroup.xaml
    /// </summary>
    public partial class SummaryResultsGroup
    {
        public SummaryResultsGroup()
        {
            this.InitializeComponent();
            this.DataContextChanged += this.CurrentExtremGroup_DataContextChanged;
        }

        private void CurrentExtremGroup_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Index 0 selects the first case in each combo box, so each new context starts on its
            // first case rather than on a position left from the old one.
            calcCaseCombobox.SelectedIndex = 0;
            currentExtremCaseCombobox.SelectedIndex = 0;
        }
    }
}
