using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation {
    /// <summary>
    /// Interaction logic for SectionMemberDataControl.xaml
    /// </summary>
    public partial class SectionMemberDataControl : ListView {
        /// <summary>
        /// A plain ListView. Its items and columns are supplied by whoever uses it.
        /// </summary>
        public SectionMemberDataControl() {
            InitializeComponent();
        }
    }
}
