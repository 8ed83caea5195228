/*
 * Sets both combo boxes, lcaseCombobox and currentExtremCaseCombobox, back to their first entry
 * whenever the control's DataContext changes. A newly bound item therefore never shows a selection
 * left over from the previous one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ConModeler.ConnectionPlugIn
{
    public partial class CheckOperationGroup
    {
        public CheckOperationGroup()
        {
            this.InitializeComponent();
            this.DataContextChanged += this.LoadOperationGroup_DataContextChanged;
            this.DataContextChanged += CurrentExtremGroup_DataContextChanged;
        }

        void LoadOperationGroup_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.lcaseCombobox.SelectedIndex = 0;
        }

        void CurrentExtremGroup_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.currentExtremCaseCombobox.SelectedIndex = 0;
        }
    }
}
