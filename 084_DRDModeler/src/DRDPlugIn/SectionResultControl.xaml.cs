/*
 * Code-behind for a section result control: it builds its content, hands gridView to
 * InitGridHandling, and keeps its data context as a SectionResultWindowVM.
 */
using System.Windows;

namespace DRDModeler.DRDPlugIn
{
    public partial class SectionResultControl
    {
        private SectionResultWindowVM vm;

        public SectionResultControl()
        {
            this.InitializeComponent();
            this.DataContextChanged += SectionResultWindowVM_DataContextChanged;
            SyneLin.Controls.ExceptionExtension.InitGridHandling(this.gridView);
        }

        private void SectionResultWindowVM_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast leaves vm null when the new context is cleared or is of another type.
            this.vm = e.NewValue as SectionResultWindowVM;
        }
    }
}
