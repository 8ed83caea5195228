namespace SyneLin.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A button of a table's header bar (<see cref="HeaderTableControl"/>); a view hides the ones its
    /// table does not offer.
    /// </summary>
    public class HeaderTableButton : Button
    {
        /// <summary>
        /// Gets or sets a value indicating whether the button stands in the header bar (true at first).
        /// </summary>
        public bool ShowButton
        {
            get { return this.Visibility == Visibility.Visible; }
            set { this.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }
    }
}
