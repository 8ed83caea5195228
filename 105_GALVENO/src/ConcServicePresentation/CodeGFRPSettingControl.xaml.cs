/*
 * Builds a settings view from its XAML and adds no other logic.
 */
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation
{
    public partial class CodeGFRPSettingControl : ObjectPresentationControl
    {
        public CodeGFRPSettingControl()
        {
            this.InitializeComponent();
        }
    }
}
