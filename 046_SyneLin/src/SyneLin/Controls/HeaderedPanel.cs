namespace SyneLin.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Panel that shows a header above its content, with the context of the window it stands in.
    /// </summary>
    public class HeaderedPanel : HeaderedContentControl
    {
        /// <summary>
        /// Identifies the Context dependency property.
        /// </summary>
        public static readonly DependencyProperty ContextProperty = DependencyProperty.Register(
            nameof(Context), typeof(object), typeof(HeaderedPanel), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the context of the window that shows the panel.
        /// </summary>
        public object Context
        {
            get => this.GetValue(ContextProperty);
            set => this.SetValue(ContextProperty, value);
        }
    }
}
