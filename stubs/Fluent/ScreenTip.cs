// Stand-in for the Fluent ribbon library's ScreenTip: a WPF tool tip that keeps its title, text and image.
using System.Windows;
using System.Windows.Media;

namespace Fluent
{
    public class ScreenTip : System.Windows.Controls.ToolTip
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(ScreenTip), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(nameof(Text), typeof(string), typeof(ScreenTip), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register(nameof(Image), typeof(ImageSource), typeof(ScreenTip), new FrameworkPropertyMetadata(null));

        public string Title { get => (string)this.GetValue(TitleProperty); set => this.SetValue(TitleProperty, value); }

        public string Text { get => (string)this.GetValue(TextProperty); set => this.SetValue(TextProperty, value); }

        public ImageSource Image { get => (ImageSource)this.GetValue(ImageProperty); set => this.SetValue(ImageProperty, value); }
    }
}
