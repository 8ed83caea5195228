/*
 * Declares three non-generic DiGridView subclasses, over PlateCheckResDataVM,
 * PlateCheckLocalDeformationVM and PlateCheckResDataInfoVM, and each one only fixes the type
 * argument, so all grid behavior comes from the base class.
 */
using System.Windows;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class PlateGridEditor :
        SyneLin.WsBase.Controls.DiGridView<PlateCheckResDataVM>
    {
        public PlateGridEditor()
        {
        }
    }
    public class PlateLdGridEditor :
       SyneLin.WsBase.Controls.DiGridView<PlateCheckLocalDeformationVM>
    {
        public PlateLdGridEditor()
        {
        }
    }
    

    public class PlateGridEditorInfo :
        SyneLin.WsBase.Controls.DiGridView<PlateCheckResDataInfoVM>
    {
        public PlateGridEditorInfo()
        {
        }
    }
}
