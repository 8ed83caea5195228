/*
 * Code-behind for a WPF user control; the constructor just calls InitializeComponent, so all
 * content comes from its markup.
 */
using PrideZa.BasicTypes;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Project
{
	/// <summary>
	/// Interaction logic for ProjectDataFloorDesignerENView.xaml
	/// </summary>
	public partial class ProjectDataFloorDesignerENView : UserControl
	{
		public ProjectDataFloorDesignerENView()
		{
			this.InitializeComponent();
		}
	}
}
