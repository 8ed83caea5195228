// Stand-in for Telerik UI for WPF: a pane of RadDocking; a hidden pane is collapsed.
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class RadPane : RadTabItem
    {
        public static readonly DependencyProperty IsHiddenProperty = DependencyProperty.Register(
            nameof(IsHidden), typeof(bool), typeof(RadPane),
            new PropertyMetadata(false, (d, e) => ((RadPane)d).Visibility = (bool)e.NewValue ? Visibility.Collapsed : Visibility.Visible));

        public bool IsHidden
        {
            get => (bool)GetValue(IsHiddenProperty);
            set => SetValue(IsHiddenProperty, value);
        }

        public bool CanUserClose { get; set; } = true;
    }
}
