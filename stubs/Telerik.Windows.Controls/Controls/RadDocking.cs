// Stand-in for Telerik UI for WPF: the docking layout: split containers of pane groups of panes,
// and a document host; Panes lists every pane in it. Nothing is docked or floated here: WPF lays
// the containers out as items.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadDocking : ItemsControl
    {
        public static readonly DependencyProperty DocumentHostProperty = DependencyProperty.Register(
            nameof(DocumentHost), typeof(object), typeof(RadDocking), new PropertyMetadata(null));

        public object DocumentHost
        {
            get => GetValue(DocumentHostProperty);
            set => SetValue(DocumentHostProperty, value);
        }

        public IEnumerable<RadPane> Panes => PanesIn(new[] { DocumentHost }.Concat(Items.Cast<object>()));

        private static IEnumerable<RadPane> PanesIn(IEnumerable<object> items)
        {
            foreach (object item in items)
            {
                if (item is RadPane pane)
                    yield return pane;
                else if (item is ItemsControl container)
                    foreach (RadPane inner in PanesIn(container.Items.Cast<object>()))
                        yield return inner;
            }
        }
    }
}
