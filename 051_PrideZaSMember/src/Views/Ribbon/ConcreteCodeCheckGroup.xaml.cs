using Telerik.Windows.Controls;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for ConcreteCodeCheckGroup.xaml
	/// </summary>
	public partial class ConcreteCodeCheckGroup : RadRibbonGroup
	{
		/// <summary>
		/// Ribbon group for concrete code check commands.
		/// </summary>
		public ConcreteCodeCheckGroup()
		{
			InitializeComponent();
		}
	}
}
