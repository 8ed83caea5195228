/*
 * A flow-document Section that fills its BucklingPresentationControl from its DataContext. The
 * constructor subscribes to DataContextChanged, and each change copies the new context into
 * ItemsSource when it is an IEnumerable.
 */
using System.Collections;
using System.Windows;
using System.Windows.Documents;

namespace GALVENO.UI.StructModel.Libraries
{
	/// <summary>
    /// Interaction logic for BucklingCoeffSectionControl.xaml
    /// </summary>
    public partial class BucklingCoeffSectionControl : Section
    {
        public BucklingCoeffSectionControl()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void SetItemsSource()
        {
            // A context that is not enumerable leaves the previous ItemsSource in place.
            if (DataContext is IEnumerable)
                BucklingPresentationControl.ItemsSource = DataContext as IEnumerable;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as BucklingCoeffSectionControl).SetItemsSource();
        }
    }
}
