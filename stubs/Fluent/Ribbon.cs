// Stand-in for the Fluent ribbon library's Ribbon: keeps its tabs, the selected tab, its backstage menu and tool bar items.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Fluent
{
    [ContentProperty(nameof(Tabs))]
    public class Ribbon : Control
    {
        public static readonly DependencyProperty SelectedTabItemProperty =
            DependencyProperty.Register(nameof(SelectedTabItem), typeof(RibbonTabItem), typeof(Ribbon), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty MenuProperty =
            DependencyProperty.Register(nameof(Menu), typeof(object), typeof(Ribbon), new FrameworkPropertyMetadata(null));

        public ObservableCollection<RibbonTabItem> Tabs { get; } = new ObservableCollection<RibbonTabItem>();

        public ObservableCollection<UIElement> ToolBarItems { get; } = new ObservableCollection<UIElement>();

        public ObservableCollection<QuickAccessMenuItem> QuickAccessItems { get; } = new ObservableCollection<QuickAccessMenuItem>();

        public RibbonTabItem SelectedTabItem { get => (RibbonTabItem)this.GetValue(SelectedTabItemProperty); set => this.SetValue(SelectedTabItemProperty, value); }

        public object Menu { get => this.GetValue(MenuProperty); set => this.SetValue(MenuProperty, value); }
    }
}
