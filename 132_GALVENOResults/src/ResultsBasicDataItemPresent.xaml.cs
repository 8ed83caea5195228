/*
 * A DataGrid whose row button handler shows the clicked row's bound item values (beam, check
 * value, ok flag) in a message box.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.Results
{
    /// <summary>
    /// Interaction logic for ResultsBasicDataItemPresent.xaml
    /// </summary>
    public partial class ResultsBasicDataItemPresent : DataGrid
    {
        public ResultsBasicDataItemPresent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// UpdateButton_Click()
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">The arguments of event</param>
        public void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the element that raised the click, so a click from any other
            // element gives null and nothing happens.
            Button btn = e.OriginalSource as Button;
            if (btn != null)
            {
                // The button inherits its row's item as DataContext; rows bound to other types are
                // ignored.
                SteelBasicDataItemPresent dataItem = btn.DataContext as SteelBasicDataItemPresent;
                if (dataItem != null)
                {
                    MessageBox.Show(string.Format("{0}, {1}, {2}", dataItem.Beam, dataItem.UCheck, dataItem.Ok));
                }
                return;
            }
        }
    }
}
