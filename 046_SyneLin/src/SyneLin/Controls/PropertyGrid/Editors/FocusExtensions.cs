using System.Windows;

namespace SyneLin.Controls.PropertyGrid.Editors
{
    /// <summary>
    /// Focus for the property grid's custom editors: an editor control hands the focus to its input.
    /// </summary>
    public static class FocusExtensions
    {
        /// <summary>Gives the element the keyboard focus; whether it took it.</summary>
        public static bool SetFocusEx(this UIElement element)
        {
            return element.Focus();
        }
    }
}
