/*
 * Lists the elements of an enumerable data context in PresentationControl; the constructor wires
 * DataContextChanged to a static handler that casts the sender back to this control and refreshes
 * ItemsSource.
 */
namespace SyneLin.WsBase.Protocol
{
    using System.Collections;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using GALVENO.UI.Common;
    using GALVENO;
    using System.Collections.Generic;

    /// <summary>
    /// Interaction logic for LoadOnLineDataControl.xaml
    /// </summary>
    public partial class LoadOnLineDataControl : Section
    {
        public LoadOnLineDataControl()
        {
            this.InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        private void SetItemsSource()
        {
            // When the new context is not enumerable, including null, nothing is assigned and the
            // old ItemsSource stays bound.
            if (this.DataContext is IEnumerable enumerable)
            {
                this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
            }
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is LoadOnLineDataControl ctrl)
            {
                ctrl.SetItemsSource();
            }
        }
    }
}
