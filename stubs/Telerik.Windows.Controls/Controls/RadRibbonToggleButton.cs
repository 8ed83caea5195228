// Stand-in for Telerik UI for WPF: a ribbon togglebutton that keeps its text, size and images.
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls.RibbonView;

namespace Telerik.Windows.Controls
{
    public class RadRibbonToggleButton : RadToggleButton
    {
        public static readonly DependencyProperty TextProperty = RadRibbonButton.TextProperty.AddOwner(typeof(RadRibbonToggleButton));

        public static readonly DependencyProperty SizeProperty = RadRibbonButton.SizeProperty.AddOwner(typeof(RadRibbonToggleButton));

        public static readonly DependencyProperty SmallImageProperty = RadRibbonButton.SmallImageProperty.AddOwner(typeof(RadRibbonToggleButton));

        public static readonly DependencyProperty LargeImageProperty = RadRibbonButton.LargeImageProperty.AddOwner(typeof(RadRibbonToggleButton));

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
