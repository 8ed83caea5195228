namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for EdgeCoverGrid.xaml
	/// </summary>
	public partial class EdgeCoverGrid : System.Windows.Controls.Grid
	{
		/// <summary>
		/// The general shape panel collapses this grid when the region has no openings.
		/// </summary>
		public EdgeCoverGrid()
		{
			this.InitializeComponent();
		}
	}
}
