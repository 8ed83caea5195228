using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
	/// <summary>
	/// Interaction logic for ModelerGroupBox.xaml
	/// </summary>
	public partial class ModelerGroupeBox : RadRibbonGroup
	{
		public ModelerGroupeBox()
		{
			// Builds the XAML-defined contents; code using named children must follow this call.
			this.InitializeComponent();
		}
    }
}
