using System.Windows;
using System.Windows.Controls;
using PrideZa.Services;
using PrideZa.ViewModels;

namespace PrideZa.Views
{
	/// <summary>
	/// Interaction logic for ConversionItemView.xaml
	/// </summary>
	public partial class ConversionItemView : UserControl
	{
		/// <summary>
		/// ViewModel for view
		/// </summary>
		ConversionItemViewModel viewModel = new ConversionItemViewModel();

		/// <summary>
		/// Creates view
		/// </summary>
		public ConversionItemView()
		{
			// The view model is created with the field and set as DataContext here, so bindings
			// inside the view never reach the caller's DataContext.
			this.InitializeComponent();
			this.DataContext = viewModel;
		}

		/// <summary>
		/// Conversion to be displayed
		/// </summary>
		public static readonly DependencyProperty ModelProperty =
			DependencyProperty.Register("Model", typeof(Conversion), typeof(ConversionItemView),
				new PropertyMetadata(null, new PropertyChangedCallback(OnModelChanged)));

		/// <summary>
		/// External dependency property
		/// </summary>
		public Conversion Model
		{
			// Callers must set Model through this property; OnModelChanged is what passes it on to
			// the view model.
			get { return (Conversion)GetValue(ModelProperty); }
			set { SetValue(ModelProperty, value); }
		}

		/// <summary>
		/// Called when <see cref="ModelProperty"/> is changed. Calls <c>OnModelChanged(object newValue)</c>
		/// </summary>
		static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as ConversionItemView).OnModelChanged(e.NewValue);
		}

		/// <summary>
		/// Actions after Model changes
		/// </summary>
		/// <param name="newValue"></param>
		private void OnModelChanged(object newValue)
		{
			// The cast gives null for any value that is not a Conversion, so the view model sees
			// null rather than a wrong type.
			this.viewModel.Model = newValue as Conversion;
		}
	}
}
