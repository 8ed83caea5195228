/*
 * A flow-document Section that feeds its BucklingPresentationControl from its DataContext. The
 * constructor subscribes to DataContextChanged, and each change assigns the new context as
 * ItemsSource when it is an IEnumerable.
 */
using System.Collections;
using System.Windows;
using System.Windows.Documents;

namespace GALVENO.UI.StructModel.Libraries
{
    /// <summary>
    /// Interaction logic for BuclingLengthSectionControl.xaml
    /// </summary>
    public partial class BuclingLengthSectionControl : Section
    {
        public BuclingLengthSectionControl()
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
            (sender as BuclingLengthSectionControl).SetItemsSource();
        }
    }
}
