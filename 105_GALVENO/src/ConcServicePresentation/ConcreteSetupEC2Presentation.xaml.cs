/*
 * Section that shows its DataContext in setupListControl. Whenever the DataContext changes to an
 * IEnumerable, that collection becomes the list's ItemsSource.
 */
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Documents;

namespace GALVENO.ConcServicePresentation {
    /// <summary>
    /// Interaction logic for ConcreteSetupEC2Presentation.xaml
    /// </summary>
    public partial class ConcreteSetupEC2Presentation: Section {
        public ConcreteSetupEC2Presentation() {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        void SetItemsSource() {
            // A null or non-enumerable DataContext leaves the previous ItemsSource in place.
            if (this.DataContext is System.Collections.IEnumerable) {
                setupListControl.ItemsSource = this.DataContext as System.Collections.IEnumerable;
            }
        }

        static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            (sender as ConcreteSetupEC2Presentation).SetItemsSource();
        }        
    }
}
