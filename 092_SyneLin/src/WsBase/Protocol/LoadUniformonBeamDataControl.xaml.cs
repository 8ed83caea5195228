/*
 * Presents the items of its data context in PresentationControl; each time the context changes,
 * the static handler checks the sender's type and calls SetItemsSource, which copies the context
 * into ItemsSource when it is enumerable.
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
    /// Interaction logic for LoadUniformOnBeamDataControl.xaml
    /// </summary>
    public partial class LoadUniformOnBeamDataControl : Section
    {
        public LoadUniformOnBeamDataControl()
        {
            this.InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        private void SetItemsSource()
        {
            // Any other value, null included, is skipped, which leaves the previously bound items
            // on screen.
            if (this.DataContext is IEnumerable enumerable)
            {
                this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
            }
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is LoadUniformOnBeamDataControl ctrl)
            {
                ctrl.SetItemsSource();
            }
        }
    }
}
