using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
	/// <summary>
	/// Interaction logic for LoadScaleGroupBox.xaml
	/// </summary>
	public partial class LoadScaleGroupBox : RadRibbonGroup
	{
        public LoadScaleGroupBox()
		{
			// Creates the XAML-declared items; touch named elements only after this call.
			this.InitializeComponent();
		}

    }
}
