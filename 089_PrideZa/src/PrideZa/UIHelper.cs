/*
 * Extension method that hides a named part of a control's applied template by collapsing it, and
 * ignores a part that is not found.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrideZa
{
    internal static class UIHelper
    {
        public static void CollapseUIElement(this Control control, string partName)
        {
            UIElement partElement = (UIElement)control.Template.FindName(partName, control);
            if (partElement != null)
            {
                partElement.Visibility = Visibility.Collapsed;
            }
        }
    }
}
