// Stand-in for Telerik UI for WPF: finds an element's nearest ancestor of a type in the visual tree.
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public static class ParentOfTypeExtensions
    {
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var d = element == null ? null : GetParent(element); d != null; d = GetParent(d))
            {
                if (d is T found)
                    return found;
            }
            return null;
        }

        private static DependencyObject GetParent(DependencyObject d)
            => (d is Visual ? VisualTreeHelper.GetParent(d) : null) ?? LogicalTreeHelper.GetParent(d);
    }
}
