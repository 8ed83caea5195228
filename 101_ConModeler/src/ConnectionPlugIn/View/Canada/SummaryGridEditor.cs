/*
 * Fixes DiGridView's type argument to SummaryCheckResDataVM; the subclass adds nothing beyond an
 * empty constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class SummaryGridEditor :
        SyneLin.WsBase.Controls.DiGridView<SummaryCheckResDataVM>
    {
        public SummaryGridEditor()
        {
        }
    }
}
