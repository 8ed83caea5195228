/*
 * A user control that creates its own ResultClassViewModel as its data context and exposes a Model
 * dependency property. When Model is set to a non-empty collection whose elements are all
 * ResultClassItem, those items are passed to the view model's BindResults.
 */
using PrideZa.ViewModels;
using PrideZa.ViewModels.LoadConfig;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Views.LoadConfig
{
    /// <summary>
    /// Interaction logic for ResultClassView.xaml
    /// </summary>
    public partial class ResultClassView : UserControl
    {
        /// <summary>
        /// ViewModel
        /// </summary>
        private ResultClassViewModel viewModel = new ResultClassViewModel();

        public ResultClassView()
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        /// <summary>
        /// The default is null, and every change of the value is routed to OnModelChanged.
        /// </summary>
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(ObservableCollection<object>), 
            typeof(ResultClassView), new PropertyMetadata(null, new PropertyChangedCallback(OnModelChanged)));
        public ObservableCollection<object> Model
        {
            get
            {
                return (ObservableCollection<object>)(GetValue(ModelProperty));

            }
            set
            {
                SetValue(ModelProperty, value);
            }
        }

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ResultClassView).OnModelChanged(e.NewValue);
        }
        private void OnModelChanged(object newValue)
        {
            if (newValue is ObservableCollection<object> collection)
            {
                // A null, empty or mixed collection leaves the view model's current results
                // unchanged. Items added later to the same collection are not rebound, because
                // only a change of the property value triggers this method.
                if (collection.Count > 0)
                {
                    // The collection is copied to a list so that TrueForAll can check every
                    // element before any cast.
                    if (collection.ToList().TrueForAll(x => x is ResultClassItem))
                    {
                        viewModel.BindResults(collection.Cast<ResultClassItem>().ToList());
                    }

                }
            }

        }
    }
}
