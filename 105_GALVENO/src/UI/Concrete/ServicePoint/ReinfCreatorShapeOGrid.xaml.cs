/*
 * Partial code-behind for a Grid subclass, not an ObjectPresentationControl like its siblings,
 * whose layout lives in its XAML; the constructor only calls InitializeComponent, which builds and
 * names the declared child elements.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.UI.Common.ComboBoxable;

using PresConstants = GALVENO.UI.Constants;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeOGrid.xaml
    /// </summary>
    public partial class ReinfCreatorShapeOGrid : System.Windows.Controls.Grid
    {
        public ReinfCreatorShapeOGrid()
        {
            InitializeComponent();
        }
    }
}
