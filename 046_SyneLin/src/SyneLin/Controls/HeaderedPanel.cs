namespace SyneLin.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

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

        /// <summary>
        /// Shows the panel's header (the state of the view it holds) in the given panel of its content,
        /// kept up to date with the header.
        /// </summary>
        protected void InitState(Panel statePanel)
        {
            var state = new ContentPresenter();
            state.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(this.Header)) { Source = this });
            statePanel.Children.Add(state);
        }
    }
}
