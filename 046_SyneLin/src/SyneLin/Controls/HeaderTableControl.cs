namespace SyneLin.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// The header bar of a table: the buttons that add, delete, remove and copy its rows and collapse
    /// or expand it, above the table that it may hold as its content. A view gives each button its
    /// command (or data context) and parameter.
    /// </summary>
    public class HeaderTableControl : HeaderedContentControl
    {
        /// <summary>
        /// Identifies the OnCopyClick routed event, raised when the copy button is clicked.
        /// </summary>
        public static readonly RoutedEvent OnCopyClickEvent = EventManager.RegisterRoutedEvent(
            nameof(OnCopyClick), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HeaderTableControl));

        private readonly HeaderTableButton copyButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderTableControl"/> class with its bar of
        /// buttons as its header.
        /// </summary>
        public HeaderTableControl()
        {
            this.AddButton = new HeaderTableButton { Content = "+" };
            this.DeleteButton = new HeaderTableButton { Content = "-" };
            this.RemoveButton = new HeaderTableButton { Content = "x" };
            this.copyButton = new HeaderTableButton { Content = "++" };
            this.CollapseButton = new HeaderTableButton { Content = "^" };
            this.ExpandButton = new HeaderTableButton { Content = "v" };
            this.copyButton.Click += (s, e) => this.RaiseEvent(new RoutedEventArgs(OnCopyClickEvent, this));

            var bar = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (var button in new[] { this.AddButton, this.DeleteButton, this.RemoveButton, this.copyButton, this.CollapseButton, this.ExpandButton })
                bar.Children.Add(button);
            this.Header = bar;
        }

        /// <summary>Occurs when the copy button is clicked.</summary>
        public event RoutedEventHandler OnCopyClick
        {
            add { this.AddHandler(OnCopyClickEvent, value); }
            remove { this.RemoveHandler(OnCopyClickEvent, value); }
        }

        public HeaderTableButton AddButton { get; }

        public HeaderTableButton DeleteButton { get; }

        public HeaderTableButton RemoveButton { get; }

        public HeaderTableButton CollapseButton { get; }

        public HeaderTableButton ExpandButton { get; }

        /// <summary>Gets or sets a value indicating whether the copy button can be clicked.</summary>
        public bool CopyButtonEnabled
        {
            get { return this.copyButton.IsEnabled; }
            set { this.copyButton.IsEnabled = value; }
        }

        /// <summary>
        /// Scrolls the table that the control holds (its content grid) to the item; without a grid
        /// there is nothing to scroll.
        /// </summary>
        public void ScrollTo(object item)
        {
            var grid = this.Content as GridViewDataControl;
            if (grid != null && item != null)
                grid.ScrollIntoView(item);
        }
    }
}
