using System.Windows.Controls;

namespace PrideZa.Views.Materials
{
	/// <summary>
	/// Interaction logic for MaterialsView.xaml
	/// </summary>
	public partial class MaterialsView : UserControl
	{
		/// <summary>
		/// InitializeComponent builds the materials pane declared in the XAML.
		/// </summary>
		public MaterialsView()
		{
			this.InitializeComponent();
		}
	}
}
