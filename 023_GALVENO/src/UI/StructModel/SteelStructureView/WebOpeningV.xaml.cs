/*
 * Code-behind for the web opening view; its constructor only loads the XAML-defined layout.
 */
using System.Windows.Markup;
using GALVENO.UI.Common;

namespace GALVENO.UI.StructModel.SteelStructureView
{
    public partial class WebOpeningV : ObjectPresentationControl, IComponentConnector
    {
        public WebOpeningV()
        {
            this.InitializeComponent();
        }
    }
}
