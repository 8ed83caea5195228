/*
 * Shows each element of the enumerable set as its data context through PresentationControl,
 * refreshing ItemsSource from a static DataContextChanged handler registered in the constructor.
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
    /// Interaction logic for LoadPointOnBeamDataControl.xaml
    /// </summary>
    public partial class LoadPointOnBeamDataControl : Section
    {
        public LoadPointOnBeamDataControl()
        {
            this.InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        private void SetItemsSource()
        {
            // For example, replacing a list with null keeps that list's items displayed, since
            // only IEnumerable values pass this check.
            if (this.DataContext is IEnumerable enumerable)
            {
                this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
            }
        }

        /// <summary>
        /// Shared static handler; the sender identifies which control to refresh.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is LoadPointOnBeamDataControl ctrl)
            {
                ctrl.SetItemsSource();
            }
        }
    }
}
