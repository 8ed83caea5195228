using Telerik.Windows.Controls;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for AllItemsGroup.xaml
	/// </summary>
	public partial class AllItemsGroup : RadRibbonGroup
	{
		/// <summary>
		/// Ribbon group with no code-behind logic.
		/// </summary>
		public AllItemsGroup()
		{
			InitializeComponent();
		}
	}
}
