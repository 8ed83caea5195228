// Stand-in for the AvalonDock docking library: its contents as plain WPF controls.
using System.Windows;
using System.Windows.Controls;

namespace AvalonDock
{
    /// <summary>A content with a title, shown in a pane.</summary>
    public class ManagedContent : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(ManagedContent), new FrameworkPropertyMetadata(null));

        public string Title { get => (string)this.GetValue(TitleProperty); set => this.SetValue(TitleProperty, value); }
    }

    public class DocumentContent : ManagedContent
    {
    }
}
