using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
	/// <summary>
	/// Interaction logic for UserForcesLC_ItemGroupBox.xaml
	/// </summary>
	public partial class UserForcesLC_ItemGroupBox : RadRibbonGroup
	{
        public UserForcesLC_ItemGroupBox()
		{
			// Loads the XAML-declared contents; code using named elements must come after this
			// call.
			this.InitializeComponent();
		}
    }
}
