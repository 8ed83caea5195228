using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
	/// <summary>
	/// Interaction logic for Reaction_GCS_LCS_GroupBox.xaml
	/// </summary>
	public partial class Reaction_GCS_LCS_GroupBox : RadRibbonGroup
	{
		public Reaction_GCS_LCS_GroupBox()
		{
			// Loads the XAML-declared contents; named child controls are null before this call.
			this.InitializeComponent();
		}
    }
}
