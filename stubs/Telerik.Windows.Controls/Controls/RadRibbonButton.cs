// Stand-in for Telerik UI for WPF: a ribbon button that keeps its text and size.
using System.Windows;
using Telerik.Windows.Controls.RibbonView;

namespace Telerik.Windows.Controls
{
    public class RadRibbonButton : RadButton
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(RadRibbonButton), new PropertyMetadata(null));

        public static readonly DependencyProperty SizeProperty = DependencyProperty.Register(
            nameof(Size), typeof(ButtonSize), typeof(RadRibbonButton), new PropertyMetadata(ButtonSize.Small));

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
    }
}
