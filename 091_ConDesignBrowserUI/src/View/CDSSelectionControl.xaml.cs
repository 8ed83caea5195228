using System.Windows.Controls;

namespace ConDesignBrowserUI.View
{
    /// <summary>
    /// Interaction logic for CDSSelectionControl.xaml
    /// </summary>
    public partial class CDSSelectionControl : UserControl
    {
        /// <summary>
        /// The view's logic lives in the bound view model.
        /// </summary>
        public CDSSelectionControl()
        {
            InitializeComponent();
        }
    }
}
