using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
	/// <summary>
	/// Interaction logic for SolverDimensionalIFGroupBox.xaml
	/// </summary>
	public partial class SolverDimensionalIFGroupBox : RadRibbonGroup
	{
		public SolverDimensionalIFGroupBox()
		{
			// Loads the group's XAML markup; named children exist only after this returns.
			this.InitializeComponent();
		}
    }
}
