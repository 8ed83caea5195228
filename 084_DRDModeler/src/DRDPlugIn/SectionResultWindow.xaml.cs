/*
 * A window over a SectionResultWindowVM: the constructor registers the view model with the window
 * and with the embedded section control, and two buttons grow or shrink its SectionResults list.
 */
using SyneLin.Controls;
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	public partial class SectionResultWindow : SimpleWindow
    {
        private SectionResultWindowVM myVM;

        public SectionResultWindow(SectionResultWindowVM vm)
        {
            // The window registers before InitializeComponent, but the embedded control can only
            // be registered afterwards, once sectionControl has been created.
            this.Register(vm);

            this.myVM = vm;
            this.InitializeComponent();
            this.sectionControl.Register(vm);
        }

        private void addButton_Click(object sender, RoutedEventArgs e)
        {
            var mMyVM = this.DataContext as SectionResultWindowVM;

            // Both handlers act on the current DataContext, not on myVM, and do nothing when it is
            // not a SectionResultWindowVM.
            if (mMyVM != null)
            {
                mMyVM.SectionResults.Add(new SectionResDataVM(null));
                this.sectionControl.gridView.GridView.AddNewItem();
            }
        }

        private void delButton_Click(object sender, RoutedEventArgs eC)
        {
            var mMyVM = this.DataContext as SectionResultWindowVM;

            if (mMyVM != null)
            {
                // Removes the last entry, not the selected row; the count check keeps an empty
                // list from being asked for index -1.
                if (mMyVM.SectionResults.Count > 0)
                {
                    mMyVM.SectionResults.RemoveAt(mMyVM.SectionResults.Count - 1);
                }
            }
        }
    }
}
