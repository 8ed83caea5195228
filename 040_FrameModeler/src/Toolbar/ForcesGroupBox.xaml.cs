using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
	/// <summary>
	/// Interaction logic for ForcesGroupBox.xaml
	/// </summary>
	public partial class ForcesGroupBox : RadRibbonGroup
	{
        public ForcesGroupBox()
		{
			// Builds the group from XAML; named children exist only after this call.
			this.InitializeComponent();
		}
    }
}
