using System.Windows.Controls;

namespace ConModeler.Eyeshot
{
    /// <summary>
    /// Interaction logic for LegendView.xaml
    /// </summary>
    public partial class LegendView : UserControl
    {
        /// <summary>
        /// The markup declares no content, so this control renders nothing.
        /// </summary>
        public LegendView()
        {
            InitializeComponent();
        }
    }
}
