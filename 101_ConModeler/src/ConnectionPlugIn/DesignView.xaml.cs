/*
 * Design panel control that loads its markup, then enables itself only when the shared custom UI
 * mode that ignores the operation connection check is set.
 */
namespace ConModeler.ConnectionPlugIn
{
    using System.Windows.Controls;
    using System.Windows.Markup;

    using SyneLin.WsBase;

    public partial class DesignView : UserControl
    {
        public DesignView()
        {
            this.InitializeComponent();

            // disable panel with design
            this.IsEnabled = SharedAppData.IsCustomUIMode(WsBase.CustomUIMode.ignore_operation_check_connection);
        }
    }
}
