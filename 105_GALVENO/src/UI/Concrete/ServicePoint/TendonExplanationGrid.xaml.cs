/*
 * WPF Grid whose content is defined only in its XAML markup, which the constructor loads; warnings
 * for missing XML doc comments are turned off.
 */
#pragma warning disable CS1591

namespace GALVENO.UI.Concrete.ServicePoint
{
	public partial class TendonExplanationGrid : System.Windows.Controls.Grid
	{
		public TendonExplanationGrid()
		{
			this.InitializeComponent();
		}
	}
}
