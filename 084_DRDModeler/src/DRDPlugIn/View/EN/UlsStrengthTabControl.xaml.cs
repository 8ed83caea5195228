/*
 * Hosts the ULS strength grid and, as each row's details load, hands the UlsStrengthDetail the
 * TaskCheckVM taken from this control's data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn.View.EN
{
    /// <summary>
    /// Interaction logic for UlsStrengthTabControl.xaml
    /// </summary>
    public partial class UlsStrengthTabControl : UserControl
    {
        public UlsStrengthTabControl()
        {
            ConfigTokenPcitureEditor.QuotePlugin(this);
        }

        private void myUlsStrengthGrid_LoadingRowDetails(object sender, GridViewRowDetailsEventArgs e)
        {
            var detailControl = ToolboxConverterPcitureEditor.QuotePlugin(e) as UlsStrengthDetail;
            if (detailControl != null)
            {
                // The as cast gives null when the data context is not a TaskCheckVM, and that null
                // still reaches the helper; detail elements that are not UlsStrengthDetail are
                // skipped.
                var vm = AssistantOptions.QuotePlugin(this) as TaskCheckVM;
                TreeNodeTokenPcitureEditor.QuotePlugin(detailControl, vm);
            }
        }
    }
}
