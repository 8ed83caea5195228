using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
	/// <summary>
	/// Interaction logic for SelectionGroupBox.xaml
	/// </summary>
	public partial class SelectionGroupBox : RadRibbonGroup
	{
		public SelectionGroupBox()
		{
			// Creates the XAML-declared items; named elements are unavailable before this call.
			this.InitializeComponent();
		}
    }
}
