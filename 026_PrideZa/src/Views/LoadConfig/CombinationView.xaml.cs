/*
 * Code-behind for a combination editor: a view model is created with the control, published with
 * it to the dialogs helper, and then fed from the Model dependency property. Each time a new
 * collection is assigned to Model, the change callback filters it down to CombinationNewObj items
 * and hands them to LoadComb.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.LoadCase;
using PrideZa.Plugin;
using PrideZa.ViewModels;
using PrideZa.ViewModels.LoadConfig;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Views.LoadConfig
{
	/// <summary>
	/// Interaction logic for CombinationView.xaml
	/// </summary>
	public partial class CombinationView : UserControl
	{
        /// <summary>
        /// One instance per control, built before the constructor body runs, so it already exists
        /// when PublishDialog receives it.
        /// </summary>
        private CombinationViewModel viewModel = new CombinationViewModel();

        public CombinationView()
		{
			this.InitializeComponent();
            Utils.DialogsHelper.DialogsHelper.PublishDialog(this, viewModel );
        }

		public static readonly DependencyProperty ModelProperty =
		DependencyProperty.Register(nameof(Model), typeof(ObservableCollection<object>), typeof(CombinationView), new PropertyMetadata(null, OnModelChanged));

		public ObservableCollection<object> Model
		{
			get { return (ObservableCollection<object>)GetValue(ModelProperty); }
			set { SetValue(ModelProperty, value); }
		}

		private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as CombinationView)?.OnModelChanged(e.NewValue);
		}

        /// <summary>
        /// Runs only when Model is replaced by another value; items later added to the same
        /// collection do not reload the view model.
        /// </summary>
        private void OnModelChanged(object newValue)
        {
            ObservableCollection<object> obs = newValue as ObservableCollection<object>;
            // A null, empty or combination-free collection leaves the view model as it was.
            if (obs != null)
            {
                var count = obs.Count();
                if (count > 0)
                {
                    var list = obs.ToList<object>();
					var hasCombinations = list.Exists((x) => {
						return x is CombinationNewObj;
					});
                    if (hasCombinations) {
                        // Only the CombinationNewObj items are passed on; any other items in the
                        // collection are skipped.
                        viewModel.LoadComb(obs.OfType<CombinationNewObj>().ToList<CombinationNewObj>());
                    }
                }
            }
        }

    }
}
