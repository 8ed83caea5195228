/*
 * Shows a list of column data objects as tabs, one per item, rebuilding them each time the data
 * context changes; every tab holds a column editor bound to its own item and given this control's
 * RcsModeler.
 */
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for ColumnDataListEc2Control.xaml
    /// </summary>
    public partial class ColumnDataListEc2Control : ObjectPresentationControl
    {
        public ColumnDataListEc2Control()
        {
            InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Child editors get this value only when the tabs are rebuilt, so setting it later does
        /// not reach existing tabs.
        /// </summary>
        public IRcsModeler RcsModeler { get; set; }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ColumnDataListEc2Control).SetChildrenBinding();
        }

        private void SetChildrenBinding()
        {
            // A null or other-typed data context skips the rebuild and leaves the current tabs in
            // place.
            if (this.DataContext != null && DataContext is IList<IColumnDataEc2>)
            {
                columnData.Items.Clear();
                int i = 1;
                foreach (var item in (this.DataContext) as IList<IColumnDataEc2>)
                {
                    // An empty path with a source binds to the item itself.
                    Binding binder = new Binding("") { Source = item };

                    // Tabs are numbered from 1 in list order, so the third item's header ends in
                    // 3.
                    TabItem tabItem = new TabItem() { Header = Properties.Resources.Span + " " + i++ };
                    tabItem.Content = new ColumnDataEc2Control() { RcsModeler = RcsModeler };
                    tabItem.SetBinding(TabItem.DataContextProperty, binder);
                    columnData.Items.Add(tabItem);
                }
            }
        }
    }
}
