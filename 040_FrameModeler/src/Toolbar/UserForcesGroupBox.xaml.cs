using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
	/// <summary>
	/// Interaction logic for UserForcesGroupBox.xaml
	/// </summary>
	public partial class UserForcesGroupBox : RadRibbonGroup
	{
        public UserForcesGroupBox()
		{
			// Creates the group from XAML; named children exist only after this.
			this.InitializeComponent();
		}
    }
}
