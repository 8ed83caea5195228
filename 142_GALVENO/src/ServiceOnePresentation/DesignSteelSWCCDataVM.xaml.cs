/*
 * Presentation control that only loads its XAML-defined content on construction.
 */
using GALVENO.UI.Common;

namespace GALVENO.ServiceOnePresentation
{
    public partial class DesignSteelSWCCDataVM : ObjectPresentationControl
    {
        public DesignSteelSWCCDataVM()
        {
            InitializeComponent();
        }
    }
}
