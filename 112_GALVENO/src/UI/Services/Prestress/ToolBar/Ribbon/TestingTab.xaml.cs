/*
 * Ribbon tab whose constructor loads its markup, then fills a fixed list of ten interpolation
 * method entries and selects one; neither property raises change notifications.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fluent;
using System.Collections.ObjectModel;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon {
	/// <summary>
	/// Interaction logic for TestingTab.xaml
	/// </summary>
	public partial class TestingTab : RibbonTabItem {

		private ObservableCollection<MethodItem> methods;

		public ObservableCollection<MethodItem> Methods
		{
			get { return this.methods; }
		}

		private MethodItem selectedMethod;

		public MethodItem SelectedMethod {
			get { return selectedMethod; }
			set { selectedMethod = value; }
		}

		public TestingTab() {

			InitializeComponent();

			// Filled after InitializeComponent, so code running while the markup loads sees
			// Methods as null; the collection itself is never replaced afterward.
			this.methods = new ObservableCollection<MethodItem>() {
					new MethodItem() {DisplayName = "Akima spline", Value = "Akima spline" },
					new MethodItem() {DisplayName = "Barycentric", Value = "Barycentric" },
					new MethodItem() {DisplayName = "Bulirsch stoer rational", Value = "Bulirsch stoer rational" },
					new MethodItem() {DisplayName = "Cubic hermite spline", Value = "Cubic hermite spline" },
					new MethodItem() {DisplayName = "Cubic spline", Value = "Cubic spline" },
					new MethodItem() {DisplayName = "Equidistant polynomial", Value = "Equidistant polynomial" },
					new MethodItem() {DisplayName = "Floater Hormann rational", Value = "Floater Hormann rational" },
					new MethodItem() {DisplayName = "Linear spline", Value = "Linear spline" },
					new MethodItem() {DisplayName = "Neville polynomial", Value = "Neville polynomial" },
					new MethodItem() {DisplayName = "Spline", Value = "Spline" },
			};

			// Index 4 is the fifth entry, Cubic spline; the list must keep at least five items or
			// this throws ArgumentOutOfRangeException.
			this.SelectedMethod = this.Methods[4];

		}

		/// <summary>
		/// Entry pairing shown text with a value; here both strings are identical for every item.
		/// </summary>
		public class MethodItem
		{
			public MethodItem ()
			{
				
			}

			public string DisplayName { get; set; }
			public string Value { get; set; }
		}


	}
}
