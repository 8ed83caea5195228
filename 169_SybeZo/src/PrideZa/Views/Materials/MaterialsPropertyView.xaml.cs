using System.Windows.Controls;

namespace PrideZa.Views.Materials
{
	/// <summary>
	/// Interaction logic for MaterialsPropertyView.xaml
	/// </summary>
	public partial class MaterialsPropertyView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the MaterialsPropertyView class.
		/// </summary>
		public MaterialsPropertyView()
		{
			// MaterialsTab uses this class name as its DataView string.
			InitializeComponent();
		}
	}
}
