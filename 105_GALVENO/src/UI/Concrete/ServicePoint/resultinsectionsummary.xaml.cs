/*
 * Keeps the second column of the list view's GridView sized to its content. It does this by
 * listening to PropertyChanged on whichever DataContext supports INotifyPropertyChanged, and
 * resubscribing each time the DataContext changes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CI.ArchiveData;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ResultInSectionSummary.xaml
    /// </summary>
    public partial class ResultInSectionSummary : UserControl
    {
        /// <summary>
        /// The last subscribed view model, kept so that its handler can be detached later.
        /// </summary>
        private INotifyPropertyChanged viewModel;

        public ResultInSectionSummary()
        {
            this.InitializeComponent();
            this.DataContextChanged += ResultInSectionSummary_DataContextChanged;
        }

        private void ResultInSectionSummary_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (viewModel != null)
            {
                // Detached before the new context is attached, so handlers are not stacked and the
                // old view model no longer resizes this view.
                this.viewModel.PropertyChanged -= this.viewModel_PropertyChanged;
            }

            if (this.DataContext is INotifyPropertyChanged)
            {
                this.viewModel = this.DataContext as INotifyPropertyChanged;
                this.viewModel.PropertyChanged += this.viewModel_PropertyChanged;
            }
        }

        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null property name means all properties changed, so it also triggers a resize.
            if (e.PropertyName == null || e.PropertyName == "CheckResults" || e.PropertyName == "CheckValue")
            {
                GridViewHelper.ResizeGridViewColumn((lv.View as GridView).Columns[1]);
            }
        }
    }
}
