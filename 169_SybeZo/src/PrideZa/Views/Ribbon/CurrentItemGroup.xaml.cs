using Telerik.Windows.Controls;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for CurrentItemGroup.xaml
	/// </summary>
	public partial class CurrentItemGroup : RadRibbonGroup
	{
		/// <summary>
		/// Ribbon group with no code-behind logic.
		/// </summary>
		public CurrentItemGroup()
		{
			InitializeComponent();
		}
	}
}
