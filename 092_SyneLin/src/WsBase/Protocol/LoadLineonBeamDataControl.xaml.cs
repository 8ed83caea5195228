/*
 * Keeps its inner PresentationControl listing the items of its data context: the constructor
 * subscribes to DataContextChanged, and each change goes through the static handler to
 * SetItemsSource.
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
    /// Interaction logic for LoadLineOnBeamDataControl.xaml
    /// </summary>
    public partial class LoadLineOnBeamDataControl : Section
    {
        public LoadLineOnBeamDataControl()
        {
            this.InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        private void SetItemsSource()
        {
            // Assignment happens only for an IEnumerable; setting the context to null or to a
            // single object does not clear the items already shown.
            if (this.DataContext is IEnumerable enumerable)
            {
                this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
            }
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is LoadLineOnBeamDataControl ctrl)
            {
                ctrl.SetItemsSource();
            }
        }
    }
}
