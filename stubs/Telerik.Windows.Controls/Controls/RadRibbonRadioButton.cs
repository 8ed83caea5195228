// Stand-in for Telerik UI for WPF: a ribbon radiobutton that keeps its text and size.
using System.Windows;
using Telerik.Windows.Controls.RibbonView;

namespace Telerik.Windows.Controls
{
    public class RadRibbonRadioButton : RadRadioButton
    {
        public static readonly DependencyProperty TextProperty = RadRibbonButton.TextProperty.AddOwner(typeof(RadRibbonRadioButton));

        public static readonly DependencyProperty SizeProperty = RadRibbonButton.SizeProperty.AddOwner(typeof(RadRibbonRadioButton));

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
