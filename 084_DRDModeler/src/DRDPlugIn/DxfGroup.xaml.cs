/*
 * Ribbon group code-behind that only builds its XAML-defined layout through InitializeComponent
 * and adds no logic of its own.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Ribbon;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interakční logika pro DxfGroup.xaml
    /// </summary>
    public partial class DxfGroup : RadRibbonGroup
    {
        public DxfGroup()
        {
            InitializeComponent();
        }
    }
}
