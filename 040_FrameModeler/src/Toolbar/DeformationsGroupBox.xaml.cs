using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
	/// <summary>
	/// Interaction logic for DeformationsGroupBox.xaml
	/// </summary>
	public partial class DeformationsGroupBox : RadRibbonGroup
	{
        public DeformationsGroupBox()
		{
			// Builds this group from XAML; named children are unavailable until it returns.
			this.InitializeComponent();
		}
    }
}
