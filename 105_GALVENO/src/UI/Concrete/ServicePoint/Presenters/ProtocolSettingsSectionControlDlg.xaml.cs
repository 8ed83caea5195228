/*
 * Code-behind for a presentation control whose constructor only loads its XAML-defined layout.
 */
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters
{
    public partial class ProtocolSettingsSectionControlDlg : ObjectPresentationControl
    {
        public ProtocolSettingsSectionControlDlg()
        {
            this.InitializeComponent();
        }
    }
}
