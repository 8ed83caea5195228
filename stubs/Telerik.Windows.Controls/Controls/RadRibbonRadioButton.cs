// Stand-in for Telerik UI for WPF: a ribbon radiobutton that keeps its text, size and images.
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls.RibbonView;

namespace Telerik.Windows.Controls
{
    public class RadRibbonRadioButton : RadRadioButton
    {
        public static readonly DependencyProperty TextProperty = RadRibbonButton.TextProperty.AddOwner(typeof(RadRibbonRadioButton));

        public static readonly DependencyProperty SizeProperty = RadRibbonButton.SizeProperty.AddOwner(typeof(RadRibbonRadioButton));

        public static readonly DependencyProperty SmallImageProperty = RadRibbonButton.SmallImageProperty.AddOwner(typeof(RadRibbonRadioButton));

        public static readonly DependencyProperty LargeImageProperty = RadRibbonButton.LargeImageProperty.AddOwner(typeof(RadRibbonRadioButton));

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
