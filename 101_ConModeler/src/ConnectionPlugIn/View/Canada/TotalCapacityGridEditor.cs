/*
 * Closes DiGridView over AnalysisCheckResDataVM, the same type argument AnalysisGridEditor uses,
 * as a separately named class.
 */
using System.Windows;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class TotalCapacityGridEditor : SyneLin.WsBase.Controls.DiGridView<AnalysisCheckResDataVM>
    {
        public TotalCapacityGridEditor()
        {
        }
    }
}
