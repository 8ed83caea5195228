using System.Windows.Controls;

namespace ConDesignBrowserUI.View
{
    /// <summary>
    /// Interaction logic for DesignSolutionControl.xaml
    /// </summary>
    public partial class DesignSolutionControl : UserControl
    {
        /// <summary>
        /// The view's logic lives in the bound view model.
        /// </summary>
        public DesignSolutionControl()
        {
            InitializeComponent();
        }
    }
}
