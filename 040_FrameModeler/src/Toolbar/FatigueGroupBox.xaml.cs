using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
	/// <summary>
	/// Interaction logic for FatigueGroupBox.xaml
	/// </summary>
	public partial class FatigueGroupBox : RadRibbonGroup
	{
        public FatigueGroupBox()
		{
			// Loads the XAML markup so the group's named controls exist afterwards.
			this.InitializeComponent();
		}
    }
}
