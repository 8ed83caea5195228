/*
 * Declares two non-generic DiGridView subclasses, one over BoltCheckResDataVM and one over
 * BoltCheckResDataInfoVM, and neither adds anything beyond an empty constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class BoltGridEditor :
        SyneLin.WsBase.Controls.DiGridView<BoltCheckResDataVM>
    {
        public BoltGridEditor()
        {
        }
    }
    public class BoltGridEditorInfo :
        SyneLin.WsBase.Controls.DiGridView<BoltCheckResDataInfoVM>
    {
        public BoltGridEditorInfo()
        {
        }
    }
}
