/*
 * Code-behind for a WPF user control whose constructor only builds its markup-defined layout
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using PrideZa.BasicTypes;

namespace GALVENO.UI.Project
{
	/// <summary>
	/// Interaction logic for ProjectDataCompositeEN.xaml
	/// </summary>
	public partial class ProjectDataCompositeEN : UserControl
	{
		public ProjectDataCompositeEN()
		{
			this.InitializeComponent();
		}
	}
}
