/*
 * User control that lists nonconformity view-models. The Nonconformity dependency property, null
 * by default, pushes each new value straight into the inner list view's ItemsSource through its
 * change callback.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public partial class NonconformityView : UserControl
    {
        public NonconformityView()
        {
            InitializeComponent();
        }

        public IEnumerable<NonconformityVM> Nonconformity
        {
            get { return (IEnumerable<NonconformityVM>)GetValue(NonconformityProperty); }
            set { SetValue(NonconformityProperty, value); }
        }

        /// <summary>
        /// Runs on every value change; setting null clears the list view's items.
        /// </summary>
        private static void OnNonconformityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (NonconformityView)d;
            control.nonconformityListView.ItemsSource = (e.NewValue as IEnumerable<NonconformityVM>);
        }

        /// <summary>
        /// Registering the callback here is what ties the bound collection to the list view,
        /// because ItemsSource is set nowhere else.
        /// </summary>
        public static readonly DependencyProperty NonconformityProperty =
        DependencyProperty.Register("Nonconformity", typeof(IEnumerable<NonconformityVM>), typeof(NonconformityView),
        new PropertyMetadata(null, OnNonconformityChanged));
    }
}
