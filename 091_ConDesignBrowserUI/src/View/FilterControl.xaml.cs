using System.Windows.Controls;

namespace ConDesignBrowserUI.View
{
    /// <summary>
    /// Interaction logic for FilterControl.xaml
    /// </summary>
    public partial class FilterControl : UserControl
    {
        /// <summary>
        /// The view's logic lives in the bound view model.
        /// </summary>
        public FilterControl()
        {
            InitializeComponent();
        }
    }
}
