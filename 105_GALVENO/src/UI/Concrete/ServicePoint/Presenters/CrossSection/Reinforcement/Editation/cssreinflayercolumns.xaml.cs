/*
 * Code-behind for a DataGrid subclass that only loads its XAML-defined columns when it is
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Model;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	/// <summary>
	/// Interaction logic for CssReinfLayerColumns.xaml
	/// </summary>
	public partial class CssReinfLayerColumns : System.Windows.Controls.DataGrid
	{
		public CssReinfLayerColumns()
		{
			this.InitializeComponent();
		}
	}
}
