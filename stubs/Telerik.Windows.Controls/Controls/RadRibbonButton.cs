// Stand-in for Telerik UI for WPF: a ribbon button that keeps its text, size and images.
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls.RibbonView;

namespace Telerik.Windows.Controls
{
    public class RadRibbonButton : RadButton
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(RadRibbonButton), new PropertyMetadata(null));

        public static readonly DependencyProperty SizeProperty = DependencyProperty.Register(
            nameof(Size), typeof(ButtonSize), typeof(RadRibbonButton), new PropertyMetadata(ButtonSize.Small));

        public static readonly DependencyProperty SmallImageProperty = DependencyProperty.Register(
            nameof(SmallImage), typeof(ImageSource), typeof(RadRibbonButton), new PropertyMetadata(null));

        public static readonly DependencyProperty LargeImageProperty = DependencyProperty.Register(
            nameof(LargeImage), typeof(ImageSource), typeof(RadRibbonButton), new PropertyMetadata(null));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ButtonSize Size
        {
            get => (ButtonSize)GetValue(SizeProperty);
            set => SetValue(SizeProperty, value);
        }

        public ImageSource SmallImage
        {
            get => (ImageSource)GetValue(SmallImageProperty);
            set => SetValue(SmallImageProperty, value);
        }

        public ImageSource LargeImage
        {
            get => (ImageSource)GetValue(LargeImageProperty);
            set => SetValue(LargeImageProperty, value);
        }
    }
}
