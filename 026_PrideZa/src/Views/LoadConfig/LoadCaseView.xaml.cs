/*
 * Feeds load cases into a LoadCaseViewModel owned by the control and published with it to the
 * dialogs helper at construction. When Model is set to a new collection, the callback keeps only
 * its LoadCaseItem entries and passes them to LoadLoadCases.
 */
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
	/// Interaction logic for LoadCaseView.xaml
	/// </summary>
	public partial class LoadCaseView : UserControl
    {

        private LoadCaseViewModel viewModel = new LoadCaseViewModel();

        public LoadCaseView()
        {
            this.InitializeComponent();
            Utils.DialogsHelper.DialogsHelper.PublishDialog(this, viewModel);

        }

        /// <summary>
        /// The registered type is ObservableCollection&lt;object&gt;, so mixed item types can be
        /// bound and are sorted out in the callback.
        /// </summary>
        public static readonly DependencyProperty ModelProperty =
			DependencyProperty.Register(nameof(Model), typeof(ObservableCollection<object>), typeof(LoadCaseView), new PropertyMetadata(null, OnModelChanged));

		public ObservableCollection<object> Model
		{
			get { return (ObservableCollection<object>)GetValue(ModelProperty); }
			set { SetValue(ModelProperty, value); }
		}

		private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as LoadCaseView)?.OnModelChanged(e.NewValue);
		}

        private void OnModelChanged(object newValue)
        {
            // The property type already limits values to this collection or null, so the check
            // below mainly skips a cleared Model.
            ObservableCollection<object> obs = newValue as ObservableCollection<object>;
            
            if (obs != null)
            {
                // Replacing Model with an empty collection or one without load cases keeps
                // whatever the view model loaded before.
                var count = obs.Count();
                if (count > 0)
                {
                    var list = obs.ToList<object>();
                    var hasLoadCases = list.Exists((x) => { 
                        return x is LoadCaseItem; 
                    });
                    if (hasLoadCases) {
                        // The check passes if any one item is a LoadCaseItem; only the
                        // LoadCaseItem entries are passed on, and other items are skipped.
                        viewModel.LoadLoadCases(obs.OfType<LoadCaseItem>().ToList<LoadCaseItem>());
                    }
                }
            }
        }

    }
}
