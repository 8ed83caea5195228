using Telerik.Windows.Controls;
namespace FrameModeler.Toolbar
{
	/// <summary>
	/// Interaction logic for CelkoveIdealniGroupBox.xaml
	/// </summary>
	public partial class CelkoveIdealniGroupBox : RadRibbonGroup
	{
        public CelkoveIdealniGroupBox()
		{
			// Loads the XAML-defined contents; code touching named elements must follow this call.
			this.InitializeComponent();
		}
    }
}
