// Stand-in for Telerik UI for WPF: a button that keeps the content of its drop-down and whether it is open.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadDropDownButton : Button
    {
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            nameof(DropDownContent), typeof(object), typeof(RadDropDownButton), new PropertyMetadata(null));

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen), typeof(bool), typeof(RadDropDownButton), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object DropDownContent
        {
            get => GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        protected override void OnClick()
        {
            IsOpen = !IsOpen;
            base.OnClick();
        }
    }
}
