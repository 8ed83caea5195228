// Stand-in for Telerik UI for WPF: a colour editor that keeps the selected colour.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class RadColorEditor : Control
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color), typeof(RadColorEditor),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        /// <summary>The selected colour, under the name some callers give it.</summary>
        public Color Color
        {
            get => SelectedColor;
            set => SelectedColor = value;
        }
    }
}
