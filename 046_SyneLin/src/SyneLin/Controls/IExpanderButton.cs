using System.Windows;

namespace SyneLin.Controls
{
    /// <summary>
    /// A button that expands or collapses the panel it belongs to.
    /// </summary>
    public interface IExpanderButton
    {
        /// <summary>
        /// True when the panel is expanded.
        /// </summary>
        bool? IsChecked { get; set; }

        /// <summary>
        /// Raised when the panel expands.
        /// </summary>
        event RoutedEventHandler Checked;

        /// <summary>
        /// Raised when the panel collapses.
        /// </summary>
        event RoutedEventHandler Unchecked;
    }
}
