/*
 * Binds the items of its data context to PresentationControl: each DataContextChanged event
 * reaches the static handler, which calls SetItemsSource on the instance that raised it.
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
    /// Interaction logic for LoadOnSurfaceDataControl.xaml
    /// </summary>
    public partial class LoadOnSurfaceDataControl : Section
    {
        public LoadOnSurfaceDataControl()
        {
            this.InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        private void SetItemsSource()
        {
            // The type test guards the assignment; a null or scalar context leaves ItemsSource as
            // it was rather than clearing it.
            if (this.DataContext is IEnumerable enumerable)
            {
                this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
            }
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is LoadOnSurfaceDataControl ctrl)
            {
                ctrl.SetItemsSource();
            }
        }
    }
}
