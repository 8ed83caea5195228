/*
 * Displays a collection of items: whenever the data context changes, the handler passes the new
 * value to PresentationControl.ItemsSource if it is enumerable, so the list follows whatever
 * collection is bound to this section.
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
    /// Interaction logic for LoadInPointDataControl.xaml
    /// </summary>
    public partial class LoadInPointDataControl : Section
    {
        public LoadInPointDataControl()
        {
            this.InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        private void SetItemsSource()
        {
            // Null or non-enumerable contexts are ignored, so the control keeps showing the last
            // enumerable it received.
            if (this.DataContext is IEnumerable enumerable)
            {
                this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
            }
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is LoadInPointDataControl ctrl)
            {
                ctrl.SetItemsSource();
            }
        }
    }
}
