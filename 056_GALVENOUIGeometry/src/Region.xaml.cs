using System.Windows.Controls;

namespace GALVENO.UI.Geometry
{
    /// <summary>
    /// Interaction logic for Region.xaml
    /// </summary>
    public partial class Region : UserControl
    {
        /// <summary>
        /// Holds the outline, the opening list and the selected opening's detail.
        /// </summary>
        public Region()
        {
            InitializeComponent();
        }
    }
}
