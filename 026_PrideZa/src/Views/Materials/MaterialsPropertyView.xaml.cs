using System.Windows.Controls;

namespace PrideZa.Views.Materials
{
	/// <summary>
	/// Interaction logic for MaterialsPropertyView.xaml
	/// </summary>
	public partial class MaterialsPropertyView : UserControl
	{
		/// <summary>
		/// InitializeComponent builds the property pane declared in the XAML.
		/// </summary>
		public MaterialsPropertyView()
		{
			this.InitializeComponent();
		}
	}
}
