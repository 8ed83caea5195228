/*
 * Code-behind for a user control whose only code is the constructor loading its XAML content.
 */
using System.Windows.Controls;

namespace PrideZa.SMember.Views.Materials
{
    /// <summary>
    /// Interaction logic for MaterialsPropertyView.xaml
    /// </summary>
    public partial class MaterialsPropertyView : UserControl
    {
        public MaterialsPropertyView()
        {
            InitializeComponent();
        }
    }
}
