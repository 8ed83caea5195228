// Stand-in for Telerik UI for WPF: a ribbon togglebutton that keeps its text and size.
using System.Windows;
using Telerik.Windows.Controls.RibbonView;

namespace Telerik.Windows.Controls
{
    public class RadRibbonToggleButton : RadToggleButton
    {
        public static readonly DependencyProperty TextProperty = RadRibbonButton.TextProperty.AddOwner(typeof(RadRibbonToggleButton));

        public static readonly DependencyProperty SizeProperty = RadRibbonButton.SizeProperty.AddOwner(typeof(RadRibbonToggleButton));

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
