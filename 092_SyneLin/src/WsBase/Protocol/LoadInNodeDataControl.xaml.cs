/*
 * Shows a list of items by binding its inner PresentationControl to whatever enumerable arrives as
 * the data context; the constructor hooks the change event, and the handler pushes each new
 * context into ItemsSource.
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
    /// Interaction logic for LoadInNodeDataControl.xaml
    /// </summary>
    public partial class LoadInNodeDataControl : Section
    {
        public LoadInNodeDataControl()
        {
            this.InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        private void SetItemsSource()
        {
            // A null or non-enumerable context leaves the previous ItemsSource unchanged, so the
            // old items stay visible.
            if (this.DataContext is IEnumerable enumerable)
            {
                this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
            }
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is LoadInNodeDataControl ctrl)
            {
                ctrl.SetItemsSource();
            }
        }
    }
}
