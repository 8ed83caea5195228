/*
 * Flow document Section that shows a picture by moving the visual out of a given BlockUIContainer
 * into its own placeForPicture container.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GALVENO.UI.Common;
using GALVENO.UI.StructModel.DataModel.Elements.Design;

namespace GALVENO.UI.StructModel
{
    /// <summary>
    /// Interaction logic for SteelDesignDataBlock.xaml
    /// </summary>
    public partial class SteelDesignDataBlock : Section
    {
        public SteelDesignDataBlock()
        {
            InitializeComponent();
        }

        // Method for setting picture from BlockUIContainer
        public void SetPicture( BlockUIContainer pic)
        {
            // The child is detached from pic first because a WPF element can have only one parent;
            // pic is left empty.
            UIElement child = pic.Child;
            pic.Child = null;
            this.placeForPicture.Child = child;
        }
    }
}
