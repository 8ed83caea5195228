using System.Windows.Controls;

namespace PrideZa.SMember.Views.Materials
{
    /// <summary>
    /// Interaction logic for MaterialsView.xaml
    /// </summary>
    public partial class MaterialsView : UserControl
    {

        /// <summary>
        /// Code-behind for the materials list view.
        /// </summary>
        public MaterialsView()
        {
            InitializeComponent();
        }
    }
}
