/*
 * Code-behind for a flow document Section whose content comes entirely from its XAML; the
 * constructor only loads that markup and adds nothing else.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using GALVENO.UI.StructModel.DataModel.CrossSection;


namespace GALVENO.UI.StructModel
{
    /// <summary>
    /// Interaction logic for CssCharactHorizontalTableBlock.xaml
    /// </summary>
    public partial class CssCharactHorizontalTableBlock : Section
    {
        public CssCharactHorizontalTableBlock()
        {
            InitializeComponent();
        }
    }
}
