using System.Windows.Controls;

namespace ConDesignBrowserUI.View
{
    /// <summary>
    /// Interaction logic for DesignSolutionImage.xaml
    /// </summary>
    public partial class DesignSolutionImage : UserControl
    {
        /// <summary>
        /// The view's logic lives in the bound view model.
        /// </summary>
        public DesignSolutionImage()
        {
            InitializeComponent();
        }
    }
}
