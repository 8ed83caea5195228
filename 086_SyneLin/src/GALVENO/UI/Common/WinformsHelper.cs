using System.Windows.Forms;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// Helpers for Windows Forms controls hosted in the WPF views.
    /// </summary>
    public static class WinformsHelper
    {
        /// <summary>
        /// The parent of <paramref name="control"/> changed its size: the control fills the parent's
        /// client area again and is redrawn.
        /// </summary>
        public static void HandleParentSizeChanged(Control control)
        {
            if (control?.Parent == null)
                return;
            control.Bounds = control.Parent.ClientRectangle;
            control.Invalidate();
        }
    }
}
