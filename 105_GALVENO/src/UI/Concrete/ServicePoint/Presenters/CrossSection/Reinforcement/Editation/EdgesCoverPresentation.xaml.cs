/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	public partial class EdgesCoverPresentation : UserControl
	{
		public EdgesCoverPresentation()
		{
			InitializeComponent();
		}
	}
}
