using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
	/// <summary>
	/// Interaction logic for ExtremeGroupBox.xaml
	/// </summary>
	public partial class ExtremeGroupBox : RadRibbonGroup
	{
		public ExtremeGroupBox()
		{
			// Creates the XAML-declared contents; named elements are null before this call.
			this.InitializeComponent();
		}
    }
}
