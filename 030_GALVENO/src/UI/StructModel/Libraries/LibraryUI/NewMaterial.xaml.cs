/*
 * WPF user control whose code-behind only builds the visual tree declared in its XAML; all of the
 * control's content comes from that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

using GALVENO.UI.Forms;
using GALVENO.UI.StructModel;


using GALVENO.WpfTool;		 
using GALVENO.WpfTool.DrawPicker;

using GALVENO.Material.Model;
using GALVENO.UI.StructModel.StructuralModelTools;
using CI.DataModel;

namespace GALVENO.UI.StructModel.Libraries.LibraryUI
{
    /// <summary>
    /// Interaction logic for NewMaterial.xaml
    /// </summary>
    public partial class NewMaterial : UserControl
    { 
        public NewMaterial()
        {
            // This must run first in the constructor, since it creates the elements that any later
            // code would reference.
            InitializeComponent();
        }        
    }
}
