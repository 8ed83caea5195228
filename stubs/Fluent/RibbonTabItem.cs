// Stand-in for the Fluent ribbon library's RibbonTabItem: a tab with a header that keeps its groups.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Fluent
{
    [ContentProperty(nameof(Groups))]
    public class RibbonTabItem : Control
    {
        public static readonly DependencyProperty HeaderProperty = RibbonProperties.HeaderProperty.AddOwner(typeof(RibbonTabItem));

        public object Header { get => this.GetValue(HeaderProperty); set => this.SetValue(HeaderProperty, value); }

        public ObservableCollection<RibbonGroupBox> Groups { get; } = new ObservableCollection<RibbonGroupBox>();

        /// <summary>The order in which the groups are reduced when the ribbon narrows (group names, comma-separated).</summary>
        public string ReduceOrder { get; set; }
    }
}
