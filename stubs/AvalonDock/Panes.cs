// Stand-in for the AvalonDock docking library: its panels, panes and contents as plain WPF controls.
using System.Windows;
using System.Windows.Controls;

namespace AvalonDock
{
    /// <summary>Lays out its panes side by side or one above the other.</summary>
    public class ResizingPanel : StackPanel
    {
    }

    /// <summary>A pane of dockable contents.</summary>
    public class DockablePane : ItemsControl
    {
    }

    /// <summary>The pane of the document contents.</summary>
    public class DocumentPane : ItemsControl
    {
    }

    /// <summary>A content with a title, shown in a pane.</summary>
    public class ManagedContent : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(ManagedContent), new FrameworkPropertyMetadata(null));

        public string Title { get => (string)this.GetValue(TitleProperty); set => this.SetValue(TitleProperty, value); }
    }

    public class DockableContent : ManagedContent
    {
    }

    public class DocumentContent : ManagedContent
    {
    }
}
