/*
 * Code-behind for a protocol chapter that shows its DataContext in setupListControl whenever the
 * DataContext changes to a sequence.
 */
using GALVENO.UI.Common;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ServiceOnePresentation
{
    /// <summary>
    /// Interaction logic for DesignGroupBriefProtocolControl.xaml
    /// </summary>   
    public partial class DesignGroupBriefProtocolControl : ProtocolChapter
    {
        public DesignGroupBriefProtocolControl()
        {
            this.InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;            
        }        

        /// <summary>
        /// A DataContext that is not enumerable leaves the previous ItemsSource in place rather
        /// than clearing it.
        /// </summary>
        private void SetItemsSource()
        {
            if (this.DataContext is IEnumerable)
                this.setupListControl.ItemsSource = this.DataContext as IEnumerable;            
        }

        /// <summary>
        /// Static handler that routes the event back to the instance that raised it.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as DesignGroupBriefProtocolControl).SetItemsSource();
        }
    }
}
