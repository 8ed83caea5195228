using System.Windows.Controls;

namespace PrideZa.Views.Materials
{
	/// <summary>
	/// Interaction logic for MaterialsView.xaml
	/// </summary>
	public partial class MaterialsView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the MaterialsView class.
		/// </summary>
		public MaterialsView()
		{
			// MaterialsTab uses this class name as its ContentView string.
			InitializeComponent();
		}
	}
}
