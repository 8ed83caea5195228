/*
 * Presentation control for slice generation, whose layout and bindings come entirely from its
 * XAML.
 */
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// SliceGenerationControl.xaml.
    /// </summary>
    public partial class SliceGenerationControl : ObjectPresentationControl
    {
        #region constructor
        public SliceGenerationControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
