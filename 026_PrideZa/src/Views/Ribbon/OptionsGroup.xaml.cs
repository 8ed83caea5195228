using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RibbonView;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for OptionsGroup.xaml
	/// </summary>
	public partial class OptionsGroup : RadRibbonGroup
	{
		/// <summary>
		/// InitializeComponent builds the ribbon group declared in the XAML.
		/// </summary>
		public OptionsGroup()
		{
			this.InitializeComponent();
		}
	}
}
