/*
 * Pairs this control with its own CombinationWithOutEditingViewModel and publishes both to the
 * dialogs helper once InitializeComponent has loaded the XAML. Model is the only input: assigning
 * it a collection triggers the change callback, which passes the CombinationNewObj entries to
 * LoadComb.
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
	/// Interaction logic for CombinationWithOutEditingView.xaml
	/// </summary>
	public partial class CombinationWithOutEditingView : UserControl
	{
        private CombinationWithOutEditingViewModel viewModel = new CombinationWithOutEditingViewModel();

        public CombinationWithOutEditingView()
		{
			this.InitializeComponent();

            Utils.DialogsHelper.DialogsHelper.PublishDialog(this, viewModel);
        }

		/// <summary>
		/// Registered with a null default, so nothing is loaded until a binding or setter supplies
		/// a collection.
		/// </summary>
		public static readonly DependencyProperty ModelProperty =
		DependencyProperty.Register(nameof(Model), typeof(ObservableCollection<object>), typeof(CombinationWithOutEditingView), new PropertyMetadata(null, OnModelChanged));

		public ObservableCollection<object> Model
		{
			get { return (ObservableCollection<object>)GetValue(ModelProperty); }
			set { SetValue(ModelProperty, value); }
		}

		/// <summary>
		/// WPF calls this static handler for the property on every instance; the cast routes it to
		/// the instance method and does nothing if d is another type.
		/// </summary>
		private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as CombinationWithOutEditingView)?.OnModelChanged(e.NewValue);
		}

        private void OnModelChanged(object newValue)
        {
            ObservableCollection<object> obs = newValue as ObservableCollection<object>;
            // For example, a collection holding two CombinationNewObj items and one string loads
            // just the two; an empty one makes no call.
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
                        // Only the CombinationNewObj items are passed on; other items are skipped.
                        viewModel.LoadComb(obs.OfType<CombinationNewObj>().ToList<CombinationNewObj>());
                    }
                }
            }
        }

    }
}
