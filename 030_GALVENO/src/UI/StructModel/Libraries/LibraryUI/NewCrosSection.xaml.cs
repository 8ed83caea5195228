/*
 * WPF user control whose code-behind adds no logic; its constructor only loads the compiled XAML
 * markup, so everything the control shows is defined in that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

using GALVENO.UI.Forms;


using GALVENO.WpfTool;		 
using GALVENO.WpfTool.DrawPicker;

using GALVENO.UI.StructModel;
using GALVENO.CrossSection.Model;
using CI.ServicesPresentTypes;
using GALVENO.UI.StructModel.StructuralModelTools;
using CI.DataModel;

namespace GALVENO.UI.StructModel.Libraries.LibraryUI
{
    /// <summary>
    /// Interaction logic for NewCrosSection.xaml
    /// </summary>
    public partial class NewCrosSection : UserControl
    {
        public NewCrosSection()
        {
            // Named elements from the XAML stay null until this call returns, so any setup added
            // to the constructor belongs after it.
            InitializeComponent();
        } 
     }
}
