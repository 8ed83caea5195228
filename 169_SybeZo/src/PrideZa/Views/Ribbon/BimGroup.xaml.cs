using Telerik.Windows.Controls;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for BimGroup.xaml
	/// </summary>
	public partial class BimGroup : RadRibbonGroup
	{
		/// <summary>
		/// Ribbon group with no code-behind logic.
		/// </summary>
		public BimGroup()
		{
			InitializeComponent();
		}
	}
}
