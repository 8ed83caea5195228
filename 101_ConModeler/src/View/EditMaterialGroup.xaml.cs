using System.Windows;
using System.Windows.Controls;

namespace ConModeler.View
{
    /// <summary>
    /// Interaction logic for EditMaterialGroup.xaml
    /// </summary>
    public partial class EditMaterialGroup
    {
        /// <summary>
        /// View for editing a material group; all content is defined in XAML.
        /// </summary>
        public EditMaterialGroup()
        {
            InitializeComponent();
        }
    }
}
