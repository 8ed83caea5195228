using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GALVENO.UI.StructModel.DataModel.CrossSection;

namespace GALVENO.UI.StructModel
{
    /// <summary>
    /// Interaction logic for CrossSectionPropertiesBlock.xaml
    /// </summary>
    public partial class CrossSectionPropertiesBlock : Section
    {
        /// <summary>
        /// All content comes from the XAML: a header and one table row with three text cells and a
        /// picture cell.
        /// </summary>
        public CrossSectionPropertiesBlock()
        {
            InitializeComponent();
        }

         // Method for adding picture to the picture cell
        public void SetCssPicture( BlockUIContainer pic)
        {
            // Each call appends another block to PictCell, so repeated calls stack pictures.
            this.PictCell.Blocks.Add(pic);
        }
    }
}
