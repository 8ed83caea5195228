using System.Windows.Controls;

namespace ConModeler.Main.View
{
	/// <summary>
	/// Interaction logic for PaletteSetting.xaml
	/// </summary>
	public partial class PaletteSetting : UserControl
	{
		/// <summary>
		/// Only loads the markup; the grid has no code behind.
		/// </summary>
		public PaletteSetting()
		{
			InitializeComponent();
		}
	}
}
