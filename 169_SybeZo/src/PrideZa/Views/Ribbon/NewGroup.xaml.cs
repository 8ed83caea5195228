using Telerik.Windows.Controls;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for NewGroup.xaml
	/// </summary>
	public partial class NewGroup : RadRibbonGroup
	{
		/// <summary>
		/// Ribbon group with no code-behind logic.
		/// </summary>
		public NewGroup()
		{
			InitializeComponent();
		}
	}
}
