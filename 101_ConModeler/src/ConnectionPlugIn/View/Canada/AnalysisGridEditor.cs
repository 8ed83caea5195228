/*
 * Fixes DiGridView's type argument to AnalysisCheckResDataVM, giving a non-generic grid class
 * whose behavior is all inherited.
 */
using System.Windows;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class AnalysisGridEditor : SyneLin.WsBase.Controls.DiGridView<AnalysisCheckResDataVM>
    {
        public AnalysisGridEditor()
        {
        }
    }
}
